namespace Html.Engine.Domain.Meta
{
	/// <summary>
	/// Custom is the default and is used for name-based meta tags; Mime for tags with http-equiv.
	/// </summary>
	public enum MetadataType
	{
		#region -- Types of meta tags --

		/// <summary>
		/// Specifies a custom meta tag.
		/// </summary>
		Custom = 0x00,

		/// <summary>
		/// Specifies a meta tag describing the used mime type.
		/// </summary>
		Mime = 0x01,

		/// <summary>
		/// Specifies the default meta tag type.
		/// </summary>
		Default = Custom,

		#endregion
	}
}
