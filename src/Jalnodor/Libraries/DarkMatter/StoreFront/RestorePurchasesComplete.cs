namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// Restore purchases complete.
	/// </summary>
	public delegate void RestorePurchasesComplete(bool succeeded);
}
