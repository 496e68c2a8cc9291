/*
 * Maps script tags to ScriptElement, taking the type attribute as the language and the first text
 * literal as the content.
 */
namespace Html.Engine.Serialization.Maps
{
	using System;
	using System.Linq;

	using Domain;
	using Domain.Scripting;

	internal sealed class ScriptElementMap
		: ElementMap
	{
		private const String TypeKey = "type";

		public override String[] GetNames()
		{
			return new String[] { "script" };
		}

		protected override Element OnCreate(IDeserializationContext context)
		{
			var type = context.GetAttribute(TypeKey);
			// With no literal this is null, which becomes empty Content below.
			var literal = context.GetLiterals().FirstOrDefault();

			return new ScriptElement()
			{
				Language = type,
				Content = literal ?? String.Empty,
			};
		}

		/// <summary>
		/// A script is fully read in OnCreate; reaching Process for it throws
		/// NotSupportedException.
		/// </summary>
		public override void Process(Element element, IDeserializationContext context)
		{
			throw new NotSupportedException();
		}
	}
}
