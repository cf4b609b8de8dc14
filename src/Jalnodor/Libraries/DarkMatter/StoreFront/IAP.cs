using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using TinyJSON;


namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	// This class wraps the Unity Purchasing API
	internal class IAP : IStoreListener
	{
		// This is the IAP server
		const string DEFAULT_QA_VERIFY_RECEIPT_URL = "https://v5-api-staging.gameserver.example/purchase/validate";
		/// <summary>
		/// Used only when the manifest gives no verifyReceiptURL and the build is not a debug
		/// build.
		/// </summary>
		const string DEFAULT_PROD_VERIFY_RECEIPT_URL = "https://v5-api.gameserver.example/purchase/validate";
		
		/*
		* The API version the server is expecting
		*/		
		const string API_VERSION = "1.0.0";
		
		// The JSON data in the verify response gets deserialized into an untyped ProxyObject, this is the key to the "validity" in the JSON response to the original client requestv
		const string ISVALID_KEY = "isValid";
		
		
		// The Unity Purchasing system has to be initialised and passed a reference to an object that responds to
		// interface IStoreEvents.
		StoreFront m_storefront;										// store reference
		IStoreController m_controller = null; 					// The Unity Purchasing system.
		IExtensionProvider m_extensions = null; 				// The store-specific Purchasing subsystems.

		string m_verifyReceiptURL = null;
		/// <summary>
		/// True only while an Apple restore is running, so purchases arriving then are reported as
		/// restored.
		/// </summary>
		private bool m_isRestoring;
		/// <summary>
		/// Set when the player starts a purchase and cleared on every outcome; on Android a receipt
		/// arriving while it is empty is treated as a restore.
		/// </summary>
		private string m_purchasingProductID;

		/// <summary>
		/// False until Unity IAP calls OnInitialized, and set back to false if initialization
		/// fails.
		/// </summary>
		public bool IsReadyForPurchases { get; set; }
		
		public IAP()
		{
		}
		
		public void Initialize(StoreFront sf, StoreFrontManifestData data)
		{	
			m_storefront = sf;
			// An empty or missing manifest URL falls back to the staging server in debug builds
			// and to production otherwise.
			m_verifyReceiptURL = data.verifyReceiptURL;
			if ( string.IsNullOrEmpty(m_verifyReceiptURL) )
			{
				m_verifyReceiptURL = (Debug.isDebugBuild ? DEFAULT_QA_VERIFY_RECEIPT_URL : DEFAULT_PROD_VERIFY_RECEIPT_URL);
			}
			
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			
			foreach(var pp in data.products)
			{
				// Only products with a SKU for this platform are registered with Unity IAP;
				// currency-priced products never reach the app stores.
				if ( pp.Value.IsRealMoneyPurchase() )
				{
					// An unrecognised purchaseType string falls back to Consumable.
					ProductType pType = ProductType.Consumable;
					switch(pp.Value.purchaseType)
					{
						case ProductData.CONSUMABLE:
							pType = ProductType.Consumable;
							break;
						case ProductData.NONCONSUMABLE:
							pType = ProductType.NonConsumable;
							break;
						case ProductData.SUBSCRIPTION:
							pType = ProductType.Subscription;
							break;
					}
					
					var storeIDS = new IDs();
					if ( pp.Value.skus.google != null )
					{
						storeIDS.Add(pp.Value.skus.google, GooglePlay.Name);
					}
					
					if ( pp.Value.skus.itunes != null )
					{
						storeIDS.Add(pp.Value.skus.itunes, AppleAppStore.Name);
					}
					// The manifest key is the Unity product ID, and the per-store SKUs map it to
					// each store's own identifier.
					builder.AddProduct(pp.Key, pType, storeIDS);
				}
			}
			
			// Initialization is asynchronous; the outcome arrives through OnInitialized or
			// OnInitializeFailed.
			UnityPurchasing.Initialize(this, builder);
		}

		public void InitiatePurchase(string productID)
		{
			// m_controller is null until initialization succeeds, so this check prevents a null
			// dereference.
			if (IsReadyForPurchases == true)
			{
				m_purchasingProductID = productID;
				m_controller.InitiatePurchase(productID);
			}
			else
			{
				m_storefront.TransactionFailed(productID, FailReason.STORE_NOT_INITIALIZED, -1, "Unity store has not initialized yet.");
			}
		}

		public void RestoreApplePurchases()
		{
			// On any other platform this does nothing and RestorePurchaseProcessingFinished is
			// never called.
			if ( Application.platform == RuntimePlatform.IPhonePlayer )
			{
				m_isRestoring = true;
				var applePurchases = m_extensions.GetExtension<IAppleExtensions>();
				applePurchases.RestoreTransactions(result => {
					// result is only ever true on iOS devices. Otherwise it stays false.
					m_isRestoring = false;
					m_storefront.RestorePurchaseProcessingFinished(result);
				});
			}
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			StoreFront.LogMessage("Unity IAP library initialized.");
			m_controller = controller;
			m_extensions = extensions;
			IsReadyForPurchases = true;
		}
		
		public void OnInitializeFailed(InitializationFailureReason error)
		{
			StoreFront.LogError("Unity IAP initialization failed: " + error.ToString());
			IsReadyForPurchases = false;
		}

		/// <summary>
		/// Always returns Pending, so the store keeps re-delivering the transaction until
		/// VerifyReceipt calls ConfirmPendingPurchase.
		/// </summary>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			var result = PurchaseProcessingResult.Pending;
			
			if ( e.purchasedProduct.hasReceipt )
			{
				result = PurchaseProcessingResult.Pending;
				
				// Determine whether or not the purchase was restored
				var restored = m_isRestoring;
				// Android doesn't send a callback for restoring, so check to see if it is a restore by checking if the user attempted to purchase something 
				if ( Application.platform == RuntimePlatform.Android && string.IsNullOrEmpty(m_purchasingProductID) )
				{
					// Android sends no restore callback, so a receipt with no purchase in progress
					// is assumed to be a restore.
					restored = true;
				}

				m_storefront.StartCoroutine(VerifyReceipt(e.purchasedProduct, restored));
			}
			else 
			{
				StoreFront.LogError("No Receipt on a purchase.");
				m_purchasingProductID = null;
				m_storefront.TransactionFailed(e.purchasedProduct.definition.id, FailReason.UNKNOWN, -1, "ProcessPurchase() missing a receipt.");
			}
			
			return result;
		}

		public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
		{
			FailReason reason = FailReason.UNKNOWN;
			
			switch(p)
			{
				case PurchaseFailureReason.PurchasingUnavailable:
					reason = FailReason.PURCHASING_UNAVAILABLE;
					break;
				case PurchaseFailureReason.ExistingPurchasePending:
					reason = FailReason.EXISTING_PURCHASE_PENDING;
					break;
				case PurchaseFailureReason.ProductUnavailable:
					reason = FailReason.PRODUCT_UNAVAILABLE;
					break;
				case PurchaseFailureReason.SignatureInvalid:
					reason = FailReason.SIGNATURE_INVALID;
					break;
				case PurchaseFailureReason.UserCancelled:
					reason = FailReason.USER_CANCELLED;
					break;
				case PurchaseFailureReason.PaymentDeclined:
					reason = FailReason.PAYMENT_DECLINED;
					break;
				case PurchaseFailureReason.Unknown:
					reason = FailReason.UNKNOWN;
					break;
			}
			
			m_purchasingProductID = null;
			m_storefront.TransactionFailed(i.definition.id, reason, (int)p, "Unity IAP library reported an unsuccessful purchase attempt.  Reason: " + p.ToString());
		}
		
		/// <summary>
		/// Posts the receipt to the server and confirms the purchase once the server replies, even
		/// when it rejects the receipt; a network error leaves the purchase pending so it is
		/// retried on a later delivery.
		/// </summary>
		IEnumerator VerifyReceipt(Product product, bool wasRestored)
		{
			var requestData = ConstructRequestData(product.receipt);
			var postDataString = JSON.Dump(requestData, EncoderOptions.HideNulls);
			// ASCII encoding turns any non-ASCII characters in the receipt JSON into '?'.
			var postData = Encoding.ASCII.GetBytes(postDataString);
			
			var headers = new Dictionary<string, string> {
				{ "Content-Type", "application/json" },
				{ "Content-Length", postData.Length.ToString() }
			};
			
			StoreFront.LogMessage("Sending verify request: " + m_verifyReceiptURL + "\n" + postDataString);
			
			WWW www = new WWW(m_verifyReceiptURL, postData, headers);
			
			bool error = false;
			FailReason reason = FailReason.UNKNOWN;
			string errorDetails = string.Empty;
			bool finishPurchase = false;
			
			if ( www != null )
			{
				yield return www;
				
				if ( www != null && ! string.IsNullOrEmpty(www.error) ) 
				{
					error = true;
					// Not confirmed, so the store re-delivers the purchase and verification is
					// tried again later.
					finishPurchase = false;
					reason = FailReason.SERVER_ERROR;
					errorDetails = www.error;
					StoreFront.LogError("Unable to verify receipt: " + errorDetails + "\n" + m_verifyReceiptURL + "\n" + postDataString);
				}
				else
				{
					var response = www.text.Trim();
					StoreFront.LogMessage("Verify Receipt Response: " + response);
					
					var handled = HandleResponse(response, out reason, out errorDetails);
					if ( handled )
					{
						// Backend is going to process the receipt, and give it's response in a timely manner.  So killing this exit process should be safe
						finishPurchase = true;
					}
					else
					{
						StoreFront.LogError("The server responded with an error: " + errorDetails + "\n" + response);
						error = true;
						reason = FailReason.SERVER_ERROR;
						// A reply that the server handled but reported invalid is still confirmed,
						// so the store does not re-deliver a rejected receipt.
						finishPurchase = true;
					}
				}
			}
			else
			{
				error = true;
				finishPurchase = false;
				reason = FailReason.UNKNOWN;
				errorDetails = "www object failed to create.";
			}
			
			// Cleared before any callbacks fire, so a later Android receipt with no new purchase
			// in progress is treated as a restore.
			m_purchasingProductID = null;

			if ( finishPurchase )
			{
				m_controller.ConfirmPendingPurchase(product);
			}

			if ( error )
			{
				m_storefront.PurchaseProcessingFailed(product.definition.id, reason, errorDetails);
			}
			else
			{
				m_storefront.PurchaseSuccessful(product.definition.id, product.transactionID, wasRestored);
			}
		}
		
		Dictionary<string, object> ConstructRequestData(string rawReceipt)
		{
			var root = new Dictionary<string, object> {
				{ "version", API_VERSION },
				{ "receipt", rawReceipt },
			};
			return root;
		}
		

		/*
		* This method handles the JSON object that is returned if the client sent the purchase info successfully to the VerifyReceipt url.
		* The JSON object has data that needs to be deserialized, so we need to use a Deserializer to extract the relevant variables.
		*/
		private bool HandleResponse(string response, out FailReason reason, out string errorDetails)
		{
			bool returnSuccess = true;
			// INVALID_RESPONSE is only reported for malformed JSON; the caller replaces it with
			// SERVER_ERROR when this returns false.
			reason = FailReason.INVALID_RESPONSE;
			errorDetails = string.Empty;

			// Parse the verifyresponse JSON string into a ProxyObject
			// A ProxyObject looks like a dictionary
			ProxyObject deserializedData = null;
			if ( ! string.IsNullOrEmpty(response) )
			{
				// A JSON body that is not an object, such as an array or bare value, fails the
				// cast and gives null.
				deserializedData = JSON.Load(response) as ProxyObject;
			}

			if ( deserializedData == null )
			{
				returnSuccess = false;
				errorDetails = "Invalid JSON response.";
			}
			else if ( ! deserializedData.ContainsKey(ISVALID_KEY) )
			{
				returnSuccess = false;
				errorDetails = "Missing required keys in JSON response.";
			}
			else 
			{
				// Throws if isValid is present but not a boolean.
				returnSuccess = (bool)deserializedData[ISVALID_KEY];
			}
			

			return returnSuccess;
		}
	}	
}
