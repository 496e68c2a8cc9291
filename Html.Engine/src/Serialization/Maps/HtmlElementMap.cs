/*
 * Maps the html tag onto a Page and fills that page from head and body content. OnCreate makes an
 * empty Page. Process then receives that element for each nested node and switches on the joined
 * context path. Head meta, title and link nodes and the body node go to helpers that write
 * metadata, title, references and background onto the page. Any path not listed in the switch has
 * no effect.
 */
namespace Html.Engine.Serialization.Maps
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Domain;
	using Domain.Core;
	using Domain.Meta;

	internal sealed class HtmlElementMap
		: ElementMap
	{
		private const String HttpEquivKey = "http-equiv";
		private const String NameKey = "name";
		private const String ContentKey = "content";
		private const String SchemaKey = "schema";
		private const String LanguageKey = "language";
		private const String HyperlinkKey = "href";
		private const String TypeKey = "type";
		private const String RelationshipKey = "rel";
		private const String TitleKey = "title";
		private const String BackgroundKey = "background";
		/// <summary>
		/// Maps rel words to relationship flags; it is filled once in the static constructor and
		/// only read afterwards, with the default case-sensitive comparer.
		/// </summary>
		private static IDictionary<String, ReferenceRelationship> ReferenceRelationshipMap;

		static HtmlElementMap()
		{
			ReferenceRelationshipMap = new Dictionary<String, ReferenceRelationship>();
			// Dictionary.Add throws on a duplicate key, so a repeated word here would fail type
			// initialization; note that "other" maps to Custom and "prev" maps to Previous.
			ReferenceRelationshipMap.Add("alternate", ReferenceRelationship.Alternate);
			ReferenceRelationshipMap.Add("bookmark", ReferenceRelationship.Bookmark);
			ReferenceRelationshipMap.Add("chapter", ReferenceRelationship.Chapter);
			ReferenceRelationshipMap.Add("content", ReferenceRelationship.Content);
			ReferenceRelationshipMap.Add("copyright", ReferenceRelationship.Copyright);
			ReferenceRelationshipMap.Add("other", ReferenceRelationship.Custom);
			ReferenceRelationshipMap.Add("glossary", ReferenceRelationship.Glossary);
			ReferenceRelationshipMap.Add("help", ReferenceRelationship.Help);
			ReferenceRelationshipMap.Add("icon", ReferenceRelationship.Icon);
			ReferenceRelationshipMap.Add("index", ReferenceRelationship.Index);
			ReferenceRelationshipMap.Add("license", ReferenceRelationship.License);
			ReferenceRelationshipMap.Add("next", ReferenceRelationship.Next);
			ReferenceRelationshipMap.Add("prev", ReferenceRelationship.Previous);
			ReferenceRelationshipMap.Add("section", ReferenceRelationship.Section);
			ReferenceRelationshipMap.Add("start", ReferenceRelationship.Start);
			ReferenceRelationshipMap.Add("stylesheet", ReferenceRelationship.Stylesheet);
			ReferenceRelationshipMap.Add("subsection", ReferenceRelationship.Subsection);
		}

		public override String[] GetNames()
		{
			return new String[] { "html" };
		}

		protected override Element OnCreate(IDeserializationContext context)
		{
			return new Page();
		}

		/// <summary>
		/// Each branch casts to Page, which assumes the element came from this map's OnCreate.
		/// </summary>
		public override void Process(Element element, IDeserializationContext context)
		{
			var path = JoinPath(context.GetPath());

			switch (path)
			{
				case "head.meta":
					this.ProcessMetadata((Page)element, context);
					break;

				case "head.title":
					this.ProcessTitle((Page)element, context);
					break;

				case "head.link":
					this.ProcessLink((Page)element, context);
					break;

				case "body":
					this.ProcessBody((Page)element, context);
					break;
			}
		}

		private void ProcessMetadata(Page page, IDeserializationContext context)
		{
			var httpEquiv = context.GetAttribute(HttpEquivKey);
			var name = context.GetAttribute(NameKey);
			var content = context.GetAttribute(ContentKey);
			var schema = context.GetAttribute(SchemaKey);

			// A non-empty http-equiv takes priority: the entry is stored as Mime metadata keyed by
			// it, and the name attribute is ignored.
			if (!String.IsNullOrEmpty(httpEquiv))
			{
				page.AddMetadata(MetadataType.Mime, httpEquiv, content, schema);
			}
			else
			{
				page.AddMetadata(MetadataType.Custom, name, content, schema);
				// Only in the named case does a name equal to "language", in any case, also set
				// the language; e.g. name="Language" content="en" stores Custom metadata and sets
				// Language to "en".
				if (String.Equals(LanguageKey, name, StringComparison.InvariantCultureIgnoreCase))
					page.Language = content;
			}
		}

		private void ProcessTitle(Page page, IDeserializationContext context)
		{
			// A title with no text gives an empty string rather than null.
			page.Title = context.GetLiterals().FirstOrDefault() ?? String.Empty;
		}

		private void ProcessLink(Page page, IDeserializationContext context)
		{
			var href = context.GetAttribute(HyperlinkKey);
			var type = context.GetAttribute(TypeKey);
			var title = context.GetAttribute(TitleKey);
			var relationship = context.GetAttribute(RelationshipKey);
			// The rel value is looked up through the relationship map; for example, its entry for
			// "next" is Next, 0x100.
			var relation = ParseFlags(ReferenceRelationshipMap, relationship);

			page.AddReference(relation, type, Link.Parse(href), title);
		}

		private void ProcessBody(Page page, IDeserializationContext context)
		{
			var background = context.GetAttribute(BackgroundKey);
			page.Background = Link.Parse(background);
		}
	}
}
