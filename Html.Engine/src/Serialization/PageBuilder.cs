/*
 * Implements IPageBuilder: AddChild forwards to the parent's own AddChild, and ParseInlineStyle
 * turns style attribute text into name/value Style pairs.
 */
namespace Html.Engine.Serialization
{
	using System;
	using System.Linq;

	using Domain;
	using Domain.Styling;

	/// <summary>
	/// Parses inline styles and places children; building a page throws.
	/// </summary>
	internal sealed class PageBuilder
		: IPageBuilder
	{
		public void AddChild(Element parent, Element child)
		{
			parent.AddChild(child);
		}

		public Page Build()
		{
			throw new NotSupportedException();
		}

		public Style[] ParseInlineStyle(String data)
		{
			if (String.IsNullOrEmpty(data))
				return new Style[0];

			// Declarations split on ';' and then on ':', and only those with exactly two parts are
			// kept after trimming; e.g. "color: red; ;width:10px;bad" gives Style("color","red")
			// and Style("width","10px"), and a value containing a colon is dropped.
			return (
				from style in data.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(style => new { 
					name = style, 
					parts = style.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries) 
				})
				where style.parts.Length == 2
				select new Style(style.parts.ElementAt(0).Trim(), style.parts.ElementAt(1).Trim())).ToArray();
		}
	}
}
