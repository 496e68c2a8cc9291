namespace Html.Engine.Domain.Meta
{
	using System;

	/// <summary>
	/// Defines the possible link relationships of the referenced resource.
	/// </summary>
	[Flags]
	public enum ReferenceRelationship
	{
		#region -- Forward relationships --

		/// <summary>
		/// Specifies no type of relationship.
		/// </summary>
		None = 0x00000000,

		/// <summary>
		/// Specifies the relationship for an alternate form.
		/// </summary>
		Alternate = 0x00000001,

		/// <summary>
		/// Specifies the relationship for a bookmark.
		/// </summary>
		Bookmark = 0x00000002,

		/// <summary>
		/// Specifies the relationship for the next chapter in a series.
		/// </summary>
		Chapter = 0x00000004,

		/// <summary>
		/// Specifies the relationship for a set of documents.
		/// </summary>
		Content = 0x00000008,

		/// <summary>
		/// Specifies the relationship for a copyright statement.
		/// </summary>
		Copyright = 0x00000010,

		/// <summary>
		/// Specifies the relationship for a glossary of terms.
		/// </summary>
		Glossary = 0x00000020,

		/// <summary>
		/// Specifies the relationship for a help document.
		/// </summary>
		Help = 0x00000040,

		/// <summary>
		/// Specifies the relationship for a document serving as an index or table of contents.
		/// </summary>
		Index = 0x00000080,

		/// <summary>
		/// Specifies the relationship for the next page of content in a series.
		/// </summary>
		Next = 0x00000100,

		/// <summary>
		/// Specifies the relationship for the previous page in a series.
		/// </summary>
		Previous = 0x00000200,

		/// <summary>
		/// Specifies the relationship for the next section in a series.
		/// </summary>
		Section = 0x00000400,

		/// <summary>
		/// Specifies the relationship for the first page in a series.
		/// </summary>
		Start = 0x00000800,

		/// <summary>
		/// Specifies the relationship for an external style sheet.
		/// </summary>
		Stylesheet = 0x00001000,

		/// <summary>
		/// Specifies the relationship for the next level in a progressive sublevel presentation.
		/// </summary>
		Subsection = 0x00002000,

		/// <summary>
		/// Specifies the relationship for a small icon.
		/// </summary>
		Icon = 0x00004000,

		/// <summary>
		/// Specifies the relationship for a license.
		/// </summary>
		License = 0x00008000,

		/// <summary>
		/// Specifies the custom relationship.
		/// </summary>
		Custom = 0x00010000

		#endregion
	}
}
