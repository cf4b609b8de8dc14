/*
 * Lets a caller ask whether the player holds enough of a named currency.
 */
namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	public interface IPlayerInventory
	{
		bool HasEnoughCurrency(string costName, int costAmount);
	}
}
