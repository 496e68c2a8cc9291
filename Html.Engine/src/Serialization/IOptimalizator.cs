namespace Html.Engine.Serialization
{
	using System;

	/// <summary>
	/// Provides an interface for an HTML parsing optimalizator.
	/// </summary>
	public interface IOptimalizator
	{
		#region -- Operations --

		/// <summary>
		/// Owners are the names of enclosing elements; name is the element being opened.
		/// </summary>
		OptimalizatorHint GetHint( String[] owners, String name );

		/// <summary>
		/// True means an open element of this kind is closed before the named one is added.
		/// </summary>
		Boolean CannotBeParentFor( String name );

		#endregion
	}
}
