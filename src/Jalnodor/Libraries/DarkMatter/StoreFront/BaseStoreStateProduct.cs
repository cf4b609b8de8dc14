namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// A strongly typed bound structure that represents the data for an item in a state.
	/// </summary>
	public class BaseStoreStateProduct
	{
		public string productId = string.Empty;
		/// <summary>
		/// Any non-empty value marks the state as having sale items after decoding.
		/// </summary>
		public string saleProductId = string.Empty;
		
		
		public bool hasProductId { get { return (!string.IsNullOrEmpty(productId)); } }
		public bool hasSaleProduct { get { return (!string.IsNullOrEmpty(saleProductId)); } }
	}
}
