namespace Html.Engine.Domain.Core
{
	using System;

	/// <summary>
	/// Provides an interface for a parent node.
	/// </summary>
	/// <typeparam name="T">The child type.</typeparam>
	public interface IParent<T>
	{
		#region -- Operations --

		/// <summary>
		/// Verifies if the parent holds any children.
		/// </summary>
		/// <returns>Boolean value indicating whether the parent holds any children.</returns>
		Boolean HasChildren();

		/// <summary>
		/// Gets all children currently held by the parent.
		/// </summary>
		/// <returns>An array of available children.</returns>
		T[] GetChildren();

		#endregion
	}
}
