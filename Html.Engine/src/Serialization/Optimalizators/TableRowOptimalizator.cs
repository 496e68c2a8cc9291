/*
 * Returns Entire for tr nodes and None for other names, ignoring owners; CannotBeParentFor is true
 * only for the name tr, compared case-sensitively.
 */
namespace Html.Engine.Serialization.Optimalizators
{
	using System;

	public sealed class TableRowOptimalizator
		: IOptimalizator
	{
		public OptimalizatorHint GetHint(String[] owners, String name)
		{
			switch (name)
			{
				case "tr":
					return OptimalizatorHint.Entire;

				default:
					return OptimalizatorHint.None;
			}
		}

		public Boolean CannotBeParentFor(String name)
		{
			switch (name)
			{
				case "tr":
					return true;

				default:
					return false;
			}
		}
	}
}
