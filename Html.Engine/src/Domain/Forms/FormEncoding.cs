namespace Html.Engine.Domain.Forms
{
	using Core;

	/// <summary>
	/// Provides an enumeration of supported form encodings.
	/// </summary>
	public enum FormEncoding
	{
		#region -- Types of encoding --

		/// <summary>
		/// Plain encoding - no additional changes to the content.
		/// </summary>
		Plain = 0x00,

		/// <summary>
		/// Default encoding - URL encoding because otherwise it can contains
		/// invalid characters preventing successful communication.
		/// </summary>
		Encoded = 0x01,

		/// <summary>
		/// Multipart/mixed - the same as plain encoding, only this type mostly 
		/// supports paths to files for file upload.
		/// </summary>
		MultiPart = 0x02,

		/// <summary>
		/// Specifies the default encoding type.
		/// </summary>
		Default = Encoded

		#endregion
	}
}
