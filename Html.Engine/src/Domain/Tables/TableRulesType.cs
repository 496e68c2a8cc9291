namespace Html.Engine.Domain.Tables
{
	using System;

	/// <summary>
	/// Provides the possible rules drawn between table cells.
	/// </summary>
	[Flags]
	public enum TableRulesType
	{
		#region -- Rules --

		/// <summary>
		/// Specifies no rules.
		/// </summary>
		None = 0x00,

		/// <summary>
		/// Specifies rules between rows.
		/// </summary>
		Horizontal = 0x01,

		/// <summary>
		/// Specifies rules between columns.
		/// </summary>
		Verical = 0x02,

		/// <summary>
		/// Specifies rules between rows and columns.
		/// </summary>
		Both = Horizontal | Verical,

		/// <summary>
		/// Specifies rules between groups.
		/// </summary>
		Groups = 0x04,

		#endregion
	}
}
