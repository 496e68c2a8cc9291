namespace Html.Engine.Domain.Core
{
	/// <summary>
	/// Provides the possible ways how to specify dimension in a document.
	/// </summary>
	public enum UnitMeasure
	{
		#region -- Units of measure --

		/// <summary>
		/// Unspecified unit of measure.
		/// </summary>
		Unknown = 0x0000,

		/// <summary>
		/// Specify the length in pixels on a screen.
		/// </summary>
		Pixel = 0x0001,

		/// <summary>
		/// Specifies the length as a percentage of the available constrained space.
		/// </summary>
		Percent = 0x0002,

		/// <summary>
		/// Specifies the default unit of measure.
		/// </summary>
		Default = Pixel,

		#endregion
	}
}
