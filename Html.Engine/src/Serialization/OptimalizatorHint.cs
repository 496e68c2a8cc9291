namespace Html.Engine.Serialization
{
	using System;

	/// <summary>
	/// Provides the possible hints how to handle a particular HTML node.
	/// </summary>
	[Flags]
	public enum OptimalizatorHint
	{
		#region -- Possible hints for nodes --

		/// <summary>
		/// Specifies an no hint provided.
		/// </summary>
		None = 0x00,

		/// <summary>
		/// Specifies that the whole node is a leaf node.
		/// </summary>
		Leaf = 0x01,

		/// <summary>
		/// Specifies that the whole node can be skipped.
		/// </summary>
		Entire = 0x02,

		#endregion
	}
}
