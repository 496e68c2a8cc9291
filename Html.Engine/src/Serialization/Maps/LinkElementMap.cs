/*
 * Maps a tags to LinkElement objects whose Target comes from Link.Parse on the href attribute read
 * at creation; Process ignores nested nodes.
 */
namespace Html.Engine.Serialization.Maps
{
	using System;

	using Domain;
	using Domain.Core;

	internal sealed class LinkElementMap
		: ElementMap
	{
		private const String HrefKey = "href";

		public override String[] GetNames()
		{
			return new String[] { "a" };
		}

		protected override Element OnCreate(IDeserializationContext context)
		{
			var href = context.GetAttribute(HrefKey);
			return new LinkElement()
			{
				Target = Link.Parse(href),
			};
		}

		public override void Process(Element element, IDeserializationContext context)
		{
		}
	}
}
