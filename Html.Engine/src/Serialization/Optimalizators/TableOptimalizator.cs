/*
 * Returns Entire for table nodes and None for any other name, ignoring owners; CannotBeParentFor
 * is always false.
 */
namespace Html.Engine.Serialization.Optimalizators
{
	using System;

	public sealed class TableOptimalizator
		: IOptimalizator
	{
		public OptimalizatorHint GetHint(String[] owners, String name)
		{
			switch (name)
			{
				case "table":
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
