namespace Html.Engine.Domain
{
	using Core;

	/// <summary>
	/// Specifies the type of element.
	/// </summary>
	public enum ElementType
	{
		#region -- Elements --

		/// <summary>
		/// A page element.
		/// </summary>
		Page = 0x0000,

		/// <summary>
		/// A link element.
		/// </summary>
		Link = 0x0001,

		/// <summary>
		/// A table cell element.
		/// </summary>
		Cell = 0x0002,

		/// <summary>
		/// A text element.
		/// </summary>
		Literal = 0x0003,

		/// <summary>
		/// A table element.
		/// </summary>
		Table = 0x0004,

		/// <summary>
		/// An image element.
		/// </summary>
		Image = 0x0005,

		/// <summary>
		/// A container element.
		/// </summary>
		Container = 0x0006,

		/// <summary>
		/// An interactive form control element.
		/// </summary>
		Control = 0x0007,

		/// <summary>
		/// A form element.
		/// </summary>
		Form = 0x0008,

		/// <summary>
		/// A script element.
		/// </summary>
		Script = 0x0009,

		/// <summary>
		/// A frame element.
		/// </summary>
		Frame = 0x000A,

		/// <summary>
		/// A frame set element.
		/// </summary>
		FrameSet = 0x000B,

		#endregion
	}
}
