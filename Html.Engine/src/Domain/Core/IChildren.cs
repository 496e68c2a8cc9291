namespace Html.Engine.Domain.Core
{
	using System;

	/// <summary>
	/// Provides an interface for a child node.
	/// </summary>
	/// <typeparam name="TParent">The parent type.</typeparam>
	/// <typeparam name="TRoot">The root type.</typeparam>
	public interface IChildren<TParent, TRoot>
	{
		#region -- Operations --

		/// <summary>
		/// Verifies if the child can be attached to any parent.
		/// </summary>
		/// <returns>Boolean value indicates whether the child can be attached to any parent.</returns>
		Boolean CanBeAttached();

		/// <summary>
		/// Verifies if the child has any parent.
		/// </summary>
		/// <returns>Boolean value indicates whether the child has any parent.</returns>
		Boolean HasOwner();

		/// <summary>
		/// Gets the child own parent object.
		/// </summary>
		/// <returns>The parent object.</returns>
		TParent GetOwner();

		/// <summary>
		/// Gets the child own root object.
		/// </summary>
		/// <returns>The root object.</returns>
		TRoot GetRoot();

		#endregion
	}
}
