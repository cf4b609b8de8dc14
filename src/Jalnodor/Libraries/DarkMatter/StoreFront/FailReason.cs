namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// The reason for the purchase failed.
	/// </summary>
	public enum FailReason
	{
		/// <summary>
		/// Unknown reason or cause not determined.
		/// </summary>
		UNKNOWN,
		/// <summary>
		/// The store is not initialized. Not buy any product
		/// </summary>
		STORE_NOT_INITIALIZED,
		/// <summary>
		/// Purchasing is not available. User may have disabled in-app purchasing in their settings.
		/// </summary>
		PURCHASING_UNAVAILABLE,
		/// <summary>
		/// An ongoing transaction for the same product. There was and existing purchase for the same product pending...
		/// </summary>
		EXISTING_PURCHASE_PENDING,
		/// <summary>
		/// Not product was found that belongs to this context/platform
		/// </summary>
		PRODUCT_UNAVAILABLE,
		/// <summary>
		/// The signature for the purchase is not correct.
		/// </summary>
		SIGNATURE_INVALID,
		/// <summary>
		/// The purchase process was cancelled by the user.
		/// </summary>
		USER_CANCELLED,
		/// <summary>
		/// The payment is not successful
		/// </summary>
		PAYMENT_DECLINED,
		/// <summary>
		/// The server encounter error to process the payment
		/// </summary>
		SERVER_ERROR,
		/// <summary>
		/// Invalid response from server
		/// </summary>
		INVALID_RESPONSE
	}
}
