namespace Html.Engine.Domain.Styling
{
	using System;

	using Core;

	/// <summary>
	/// Provides an interface for an element which can have a style.
	/// </summary>
	public interface IStylable
	{
		#region -- Operations --

		/// <summary>
		/// Gets the current identifier of the element.
		/// </summary>
		/// <returns>The identification string.</returns>
		String GetId();

		/// <summary>
		/// Gets the current class name of the element.
		/// </summary>
		/// <returns>The class name.</returns>
		String GetClassName();

		/// <summary>
		/// Gets the current item style of the element.
		/// </summary>
		/// <returns>The current item style.</returns>
		Style GetStyle( StylePointcut pointcut );

		#endregion
	}
}
