namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// Invalid product delegate.
	/// </summary>
	public delegate void InvalidProduct(string productID, bool isRestoring);
}
