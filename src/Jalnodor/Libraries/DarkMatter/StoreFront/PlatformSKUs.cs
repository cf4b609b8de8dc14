using UnityEngine;

namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// PlatformSKUs is the part of ProductData that defines the different platforms for purchasing the Product (aka Store Front Item).  
	/// In addition it exposes the GetPlatformSku() method that should be used instead of referencing google, iTunes, etc platforms directly.
	/// </summary>
	public class PlatformSKUs
	{
		public string itunes = string.Empty;
		public string google = string.Empty;
		public string amazon = string.Empty;
		
		/// <summary>
		/// Always returns the Google SKU on every platform; the itunes and amazon fields are not
		/// consulted.
		/// </summary>
		public string GetPlatformSku()
		{
			return google;
		}
		
		public override string ToString()
		{
			return string.Format("sku: {0}", GetPlatformSku());
		}
	}
}
