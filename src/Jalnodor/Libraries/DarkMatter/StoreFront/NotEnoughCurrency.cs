using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// Not enough currency delegate.
	/// </summary>
	public delegate void NotEnoughCurrency(string productID, ProductData product, IList<CostItem> necCosts);
}
