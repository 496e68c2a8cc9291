/*
 * Declares page assembly: parsing inline style text into styles, attaching children to parents,
 * and building the page.
 */
namespace Html.Engine.Serialization
{
	using System;

	using Domain;
	using Domain.Styling;

	public interface IPageBuilder
	{
		#region -- Operations --

		Style[] ParseInlineStyle(String data);

		void AddChild(Element parent, Element child);

		Page Build();

		#endregion
	}
}
