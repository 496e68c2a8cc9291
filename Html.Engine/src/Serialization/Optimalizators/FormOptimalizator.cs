/*
 * Returns Entire for form nodes and None for every other name, ignoring owners; CannotBeParentFor
 * is always false.
 */
namespace Html.Engine.Serialization.Optimalizators
{
	using System;

	public sealed class FormOptimalizator
		: IOptimalizator
	{
		public OptimalizatorHint GetHint(String[] owners, String name)
		{
			switch (name)
			{
				case "form":
					return OptimalizatorHint.Entire;

				default:
					return OptimalizatorHint.None;
			}
		}

		public Boolean CannotBeParentFor(String name)
		{
			return false;
		}
	}
}
