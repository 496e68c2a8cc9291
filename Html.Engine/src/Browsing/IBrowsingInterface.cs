/*
 * Declares one operation that follows the target of a link element.
 */
namespace Html.Engine.Browsing
{
	using Domain.Core;

	public interface IBrowsingInterface
	{
		#region -- Operations --

		void Follow(LinkElement target);

		#endregion
	}
}
