using System;

namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// CostItem defines what a product will cost the user to purchase either with game currency or real money
	/// If a product has no cost item, the player gets the product for free (starter packs are a good example)
	/// </summary>
	public class CostItem
	{
		public const string COST_TYPE_MONEY = "money";
		
		/// <summary>
		/// "money" marks the real-money price used for analytics; any other value names a currency
		/// checked against the inventory.
		/// </summary>
		public string costType = string.Empty; // Defines the cost type of the Item.  This is how much it costs with in game currency or if it is a purchase with real money ("money")
		/// <summary>
		/// Fractional amounts are rounded up when checked against the inventory.
		/// </summary>
		public float amount = 0;

		public override string ToString()
		{
			return String.Format("costType: {0}\namount: {1}", costType, amount);
		}
	}
}
