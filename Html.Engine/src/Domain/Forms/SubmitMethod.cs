namespace Html.Engine.Domain.Forms
{
	using Core;

	/// <summary>
	/// Provides an enumeration of supported methods of submitting a form.
	/// </summary>
	public enum SubmitMethod
	{
		#region -- Types of submiting --

		/// <summary>
		/// POST the forms with additional attachments.
		/// </summary>
		Post = 0x00,

		/// <summary>
		/// GET the form.
		/// </summary>
		Get = 0x01,

		/// <summary>
		/// Specifies the default submit method.
		/// </summary>
		Default = Post

		#endregion
	}
}
