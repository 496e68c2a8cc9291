namespace Html.Engine.Domain.Tables
{
	using System;

	/// <summary>
	/// Provides the possible visible sides of a table frame.
	/// </summary>
	[Flags]
	public enum TableFrameType
	{
		#region -- Frame sides --

		/// <summary>
		/// Specifies no visible side.
		/// </summary>
		None = 0x00,

		/// <summary>
		/// Specifies the top side.
		/// </summary>
		Top = 0x01,

		/// <summary>
		/// Specifies the bottom side.
		/// </summary>
		Bottom = 0x02,

		/// <summary>
		/// Specifies the left side.
		/// </summary>
		Left = 0x04,

		/// <summary>
		/// Specifies the right side.
		/// </summary>
		Right = 0x08,

		/// <summary>
		/// Specifies all sides.
		/// </summary>
		All = Top | Bottom | Left | Right,

		#endregion
	}
}
