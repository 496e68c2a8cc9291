/*
 * Returns Entire for td and None for other names, ignoring owners; CannotBeParentFor is true only
 * for the names tr and td.
 */
namespace Html.Engine.Serialization.Optimalizators
{
	using System;

	public sealed class TableDataOptimalizator
		: IOptimalizator
	{
		public OptimalizatorHint GetHint(String[] owners, String name)
		{
			switch (name)
			{
				case "td":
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
				case "td":
					return true;

				default:
					return false;
			}
		}
	}
}
