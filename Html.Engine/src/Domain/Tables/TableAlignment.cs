namespace Html.Engine.Domain.Tables
{
	/// <summary>
	/// Provides the possible horizontal alignments of a table.
	/// </summary>
	public enum TableAlignment
	{
		#region -- Alignments --

		/// <summary>
		/// Specifies the table aligned to the left.
		/// </summary>
		Left = 0x00,

		/// <summary>
		/// Specifies the table aligned to the center.
		/// </summary>
		Center = 0x01,

		/// <summary>
		/// Specifies the table aligned to the right.
		/// </summary>
		Right = 0x02,

		/// <summary>
		/// Specifies the default alignment.
		/// </summary>
		Default = Left,

		#endregion
	}
}
