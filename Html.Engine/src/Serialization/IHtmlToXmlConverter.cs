namespace Html.Engine.Serialization
{
	using System;
	using System.Xml.Linq;

	/// <summary>
	/// Provides an interface for HTML to XML conversion.
	/// </summary>
	public interface IHtmlToXmlConverter
	{
		#region -- Operations --

		/// <summary>
		/// Optimalizators are consulted for hints while the HTML is converted.
		/// </summary>
		void AddOptimalizator( IOptimalizator optimalizator );

		/// <summary>
		/// Converts an HTML document to an XML representation.
		/// </summary>
		/// <param name="html">The HTML document.</param>
		/// <returns>The converted XML document.</returns>
		XDocument Convert(String html);

		#endregion
	}
}
