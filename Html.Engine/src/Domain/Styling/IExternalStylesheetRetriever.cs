namespace Html.Engine.Domain.Styling
{
	using Core;

	/// <summary>
	/// Provides an interface for an external CSS file retriever.
	/// </summary>
	public interface IExternalStylesheetRetriever
	{
		#region -- Operations --

		/// <summary>
		/// Loads and parses a stylesheet from the given link.
		/// </summary>
		Stylesheet RequestExternalStylesheet( Link location );

		#endregion
	}
}
