/*
 * Maps img tags to Image elements and reads only the src attribute at creation; Process ignores
 * nested nodes.
 */
namespace Html.Engine.Serialization.Maps
{
	using System;

	using Domain;
	using Domain.Core;

	internal sealed class ImageElementMap
		: ElementMap
	{
		private const String SourceKey = "src";

		public override String[] GetNames()
		{
			return new String[] { "img" };
		}

		protected override Element OnCreate(IDeserializationContext context)
		{
			var image = new Image();
			var source = context.GetAttribute(SourceKey);
			// An absent or empty src leaves Source at its Image default, and Link.Parse is not
			// called.
			if (!String.IsNullOrEmpty(source))
				image.Source = Link.Parse(source);

			return image;
		}

		public override void Process(Element element, IDeserializationContext context)
		{
		}
	}
}
