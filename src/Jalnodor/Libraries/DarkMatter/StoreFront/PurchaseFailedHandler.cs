/*
 * Callback for a failed purchase, with the product, the FailReason and a restore flag.
 */
namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	public delegate void PurchaseFailedHandler(string productID, ProductData product, FailReason reason, bool isRestoring);
}
