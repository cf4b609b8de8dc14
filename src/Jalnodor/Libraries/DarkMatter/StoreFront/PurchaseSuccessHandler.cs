namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// Purchase success handler.
	/// </summary>
	public delegate void PurchaseSuccessHandler(string productID, ProductData product, bool isRestoring);
}
