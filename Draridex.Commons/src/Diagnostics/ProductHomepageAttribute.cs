using System;

namespace Draridex.Commons.Diagnostics
{
	/// <summary>
	/// Represents an attribute to mark the home page of the product.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
	public sealed class ProductHomepageAttribute : Attribute
	{
		/// <summary>
		/// The URL of the home page.
		/// </summary>
		private String homepage;

		/// <summary>
		/// Initialize a ProductHomepageAttribute instance.
		/// </summary>
		/// <param name="homepage">Specify the URL of the home page.</param>
		public ProductHomepageAttribute(String homepage)
		{
			// The text is returned as given, unchecked as a link.
			this.homepage = homepage;
		}

		/// <summary>
		/// Get the URL of the associate homepage.
		/// </summary>
		/// <returns>The URL text of the homepage.</returns>
		public String GetHomepageLink()
		{
			return this.homepage;
		}
	}
}
