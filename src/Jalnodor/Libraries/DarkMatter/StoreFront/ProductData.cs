using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// <para>ProductData defines the metadata for a particular product in your store.</para>
	/// <para>A ProductData consists of <see cref="SKUs"/>, <see cref="CostItem"/>, and <see cref="RewardItem"/>.</para>
	/// </summary>
	public class ProductData
	{

		public const string CONSUMABLE = "consumable";
		public const string NONCONSUMABLE = "nonconsumable";
		public const string SUBSCRIPTION = "subscription";
		
		/// <summary>
		/// Gets or sets the purchase type. This can be "consumable", "nonconsumable", or "subscription"
		/// </summary>
		public string purchaseType = string.Empty; // This must be in-sync with Unity's ProductType Enum.
		/// <summary>
		/// An empty list means the game-currency path awards the product for free.
		/// </summary>
		public List<CostItem> costItems = new List<CostItem>(); // If this list is empty, you may receive the product for free e.g. starter packs
		public List<RewardItem> rewardItems = new List<RewardItem>();
		public PlatformSKUs skus;

		/// <summary>
		/// Returns the sku for the this product and platform depending on what build you're using. 
		/// </summary>
		public string GetSku()
		{
			if ( skus != null )
			{
				return skus.GetPlatformSku();
			}
			return string.Empty;
		}

		/// <summary>
		/// Determines if this product has an actual sku set.
		/// A product will have a non-empty sku if it is purchased with real money and will have an empty sku if it is purchased
		/// with in-game currency
		/// </summary>
		public bool IsRealMoneyPurchase()
		{
			// Depends only on the Google SKU, because PlatformSKUs.GetPlatformSku returns that
			// field.
			return !string.IsNullOrEmpty(GetSku());
		}
	}
}
