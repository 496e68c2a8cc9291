/*
 * Returns Leaf only for a name equal, case-sensitively, to the one given at construction, ignoring
 * owners; CannotBeParentFor returns true for every name.
 */
namespace Html.Engine.Serialization.Optimalizators
{
	using System;

	public sealed class LeafNodeOptimalizator
		: IOptimalizator
	{
		private String node;

		public LeafNodeOptimalizator(String node)
		{
			this.node = node;
		}

		public OptimalizatorHint GetHint(String[] owners, String name)
		{
			if (name == this.node)
				return OptimalizatorHint.Leaf;

			return OptimalizatorHint.None;
		}

		public Boolean CannotBeParentFor(String name)
		{
			return true;
		}
	}
}
