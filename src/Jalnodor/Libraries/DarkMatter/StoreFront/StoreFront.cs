/*
 * Runs store purchases: product, timer and state data come from the manifest's iap section.
 * Real-money products go through the IAP wrapper and Unity Purchasing, while items priced in game
 * currency are checked against the player inventory here. One instance registers itself in
 * PreInitialize and is then loaded by InitializeFromManifest. IAP reports back through
 * PurchaseSuccessful, TransactionFailed, PurchaseProcessingFailed and
 * RestorePurchaseProcessingFinished, using the injected coroutine runner to verify receipts, and
 * each outcome reaches callers through one of the public events. Log output goes through static
 * delegates shared by all instances.
 */
using RSG;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Jalnodor.Libraries.DarkMatter;
using Jalnodor.Libraries.DarkMatter.Nucleus;
using TimeProvider = Jalnodor.Libraries.DarkMatter.Nucleus.TimeProvider;
using Jalnodor.Libraries.DarkMatter.Chronos;

namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// StoreFront is the manager that allows players to purchase one-time IAPS, including items and state stores
	/// </summary>
	public class StoreFront
	{
		/// <summary>
		/// LogMessage and LogError pass "StoreFront" as systemName, so the host's logger can tag
		/// output by system.
		/// </summary>
		public delegate void LogDelegate(string message, string systemName = "");
		/// <summary>
		/// Both delegates are static, so SetLogDelegates affects every StoreFront; until it is
		/// called they stay null and logging is silent.
		/// </summary>
		static LogDelegate _LOG = null;
		static LogDelegate _LOG_ERROR = null;

		#region Private Members
		const string _SYSTEM_NAME = "StoreFront";
		
		/// <summary>
		/// Filled by PreInitialize; Instance returns null before that.
		/// </summary>
		static StoreFront m_Instance = null;
		/// <summary>
		/// Null until InitializeFromManifest finds the iap section; PurchaseProduct and the Get
		/// lookups dereference it, so they need that to have happened first.
		/// </summary>
		StoreFrontManifestData m_storeFrontData;
		IAP m_inAppPurchase = null;
		
		// Used to track the time a purchase took to see against the time it took for processing to finish
		DateTime m_purchaseStartTime;
		#endregion
		#region Public Members

		/// <summary>
		/// Each event starts with an empty delegate, so raising it with no subscribers does nothing
		/// instead of throwing.
		/// </summary>
		public event PurchaseSuccessHandler OnPurchaseSuccess = delegate { };
		public event PurchaseFailedHandler OnPurchaseFailed = delegate { };
		public event InvalidProduct OnInvalidProduct = delegate { };
		public event NotEnoughCurrency OnNotEnoughCurrency = delegate { };
		public event RestorePurchasesComplete OnRestorePurchasesComplete = delegate { };

		/// <summary>
		/// Used to hook up the StoreFront to the <see cref="IPlayerInventory"/>.
		/// This is used when determining if a player an afford a purchase. 
		/// If the inventory is not set, StoreFront will still award regardless.
		/// </summary>
		public IPlayerInventory playerInventory
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Supplied by the host because StoreFront is a plain class; IAP uses it to run receipt
		/// verification as a coroutine.
		/// </summary>
		public Func<IEnumerator, Coroutine> StartCoroutine
		{ 
			get; 
			private set; 
		}

		public static StoreFront Instance
		{
			get
			{
				return m_Instance;
			}
		}
		#endregion

		public StoreFront(Func<IEnumerator, Coroutine> runner)
		{
			StartCoroutine = runner;
		}


		#region Public Methods
		/// <summary>
		/// Any call while the slot is filled throws, including a second call on this same object,
		/// because nothing here clears the slot.
		/// </summary>
		public void PreInitialize()
		{
			if ( m_Instance == null )
			{
				m_Instance = this;
			}
			else
			{
				throw new Exception("There is already a StoreFront alive in this project. Please delete the other one");
			}
		}

		/// <summary>
		/// Decodes the iap section into products, state timers and receipt URL, then hands it to a
		/// new IAP, which registers the real-money products with Unity Purchasing. If the section
		/// is missing, nothing is created. The debug-build loop only logs product ids.
		/// </summary>
		public virtual void InitializeFromManifest()
		{
			m_storeFrontData = Manifest.Instance.GetValue<StoreFrontManifestData>(null, new string[] { "iap" });
			if ( m_storeFrontData != null )
			{
				if ( Debug.isDebugBuild )
				{
					LogMessage("Initializing StoreFront");
					foreach (var product in m_storeFrontData.products)
					{
						LogMessage("  Product: " + product.Key);
					}
				}

				m_inAppPurchase = new IAP();
				m_inAppPurchase.Initialize(this, m_storeFrontData);
			}
		}

		/// <summary>
		/// Routes on IsRealMoneyPurchase, which is true when the product's sku is non-empty:
		/// products with a sku go to the app store, the rest have their cost items checked against
		/// the inventory. Unknown ids raise OnInvalidProduct with false.
		/// </summary>
		public void PurchaseProduct(string productID)
		{
			if ( m_storeFrontData.products.ContainsKey(productID) )
			{
				var product = m_storeFrontData.products[productID];
				if ( product.IsRealMoneyPurchase() )
				{
					PurchaseWithRealMoney(productID, product);
				}
				else
				{
					PurchaseWithGameCurrency(productID, product);
				}
			}
			else
			{
				LogError(string.Format("Product {0} is invalid or malformed", productID));
				OnInvalidProduct(productID, false);
			}
		}

		/// <summary>
		/// Called by IAP once the receipt verification request succeeds.
		/// </summary>
		public void PurchaseSuccessful(string productID, string transactionID, bool wasRestored)
		{
			LogMessage(string.Format("method: {0}\nSKU: {1}\nID: {2}\nWas Restored: {3}", "PurchaseSuccessful", productID, transactionID, wasRestored ? "true" : "false"));
			HandleRealMoneyPurchaseSuccess(productID, transactionID, wasRestored);
		}

		/// <summary>
		/// Called by IAP when a purchase could not start or the store reported a failure; errorCode
		/// is the store's failure enum value, or -1.
		/// </summary>
		public void TransactionFailed(string productID, FailReason failReason, int errorCode, string details)
		{
			LogError(string.Format("method: {0}\nSKU: {1}\nfailReason: {2}\nerrorCode: {3}\ndetails: {4}", "TransactionFailed", productID, failReason.ToString(), errorCode, details));
			HandlePurchaseFailed(productID, failReason, errorCode, details, false);
		}

		/// <summary>
		/// Receipt verification has no store error code, so -1 is passed on.
		/// </summary>
		public void PurchaseProcessingFailed(string productID, FailReason failReason, string details)
		{
			LogError(string.Format("method: {0}\nSKU: {1}\nfailReason: {2}\ndetails: {3}", "PurchaseProcessingFailed", productID, failReason.ToString(), details));
			HandlePurchaseFailed(productID, failReason, -1, details, false);
		}

		/// <summary>
		/// Acts only on iOS; on other platforms RestoreApplePurchases returns without a callback,
		/// so OnRestorePurchasesComplete never fires.
		/// </summary>
		public void RestorePurchases()
		{
			m_inAppPurchase.RestoreApplePurchases();
		}

		/// <summary>
		/// These restore paths differ from the purchase failures only in passing wasRestored as
		/// true to listeners.
		/// </summary>
		public void RestorePurchasesFailed(string productID, FailReason failReason, int errorCode, string details)
		{
			LogError(string.Format("method: {0}\nSKU: {1}\nfailReason: {2}\nerrorCode: {3}\ndetails: {4}", "RestorePurchasesFailed", productID, failReason.ToString(), errorCode, details));
			HandlePurchaseFailed(productID, failReason, errorCode, details, true);
		}

		public void RestorePurchaseProcessingFailed(string productID, FailReason failReason, string details)
		{
			LogError(string.Format("method: {0}\nSKU: {1}\nfailReason: {2}\ndetails: {3}", "RestorePurchaseProcessingFailed", productID, failReason.ToString(), details));
			HandlePurchaseFailed(productID, failReason, -1, details, true);
		}

		/// <summary>
		/// Fired from the Apple restore callback with the store's result flag. Items restored while
		/// m_isRestoring is set are reported separately through PurchaseSuccessful with wasRestored
		/// true.
		/// </summary>
		public void RestorePurchaseProcessingFinished(bool succeeded)
		{
			LogMessage("Restoring purchases complete");
			if ( OnRestorePurchasesComplete != null )
			{
				OnRestorePurchasesComplete(succeeded);
			}
		}

		/// <summary>
		/// Decodes iap.stores.&lt;storeName&gt;.&lt;storeState&gt; into a StoreState, whose decode
		/// hook sets hasSaleItems; no timer is attached here.
		/// </summary>
		public StoreState<TStoreFrontItem> CreateStoreState<TStoreFrontItem>(string storeName, string storeState = "default") where TStoreFrontItem : BaseStoreStateProduct, new()
		{
			return Manifest.Instance.GetValue<StoreState<TStoreFrontItem>>(null, new string[] { "iap", "stores", storeName, storeState });
		}

		/// <summary>
		/// Tests the store's timers in manifest list order and returns at the first one active now.
		/// For example, timers for "happyhour" then "weekend", both active, give the happyhour
		/// state with its timer attached. With no timers, or none active, it falls back to
		/// "default" with no timer.
		/// </summary>
		public StoreState<TStoreFrontItem> CreateActiveStoreState<TStoreFrontItem>(string storeName) where TStoreFrontItem : BaseStoreStateProduct, new()
		{
			if ( m_storeFrontData != null && m_storeFrontData.stateTimers.ContainsKey(storeName) )
			{
				foreach (var timerData in m_storeFrontData.stateTimers[storeName])
				{
					var timeSequence = ChronosManager.GetTimeSequence(timerData.chronosTimerName);
					if ( timeSequence != null && timeSequence.IsActive(ChronosManager.currentTime) )
					{
						LogMessage("Creating store: " + storeName + " with state: " + timerData.state);
						var storeState = CreateStoreState<TStoreFrontItem>(storeName, timerData.state);
						storeState.chronosTimer = timeSequence;
						return storeState;
					}
				}
			}

			LogMessage("Creating store: " + storeName + " with default state.");
			return CreateStoreState<TStoreFrontItem>(storeName, "default");
		}

		/// <summary>
		/// Compares against GetSku, which returns the Google sku. With no match, FirstOrDefault
		/// yields a default pair whose Value is null. An empty sku matches the first game-currency
		/// product in dictionary order, since those products have empty skus.
		/// </summary>
		public ProductData GetProductForSku(string sku)
		{
			return m_storeFrontData.products.FirstOrDefault(x => x.Value.GetSku() == sku).Value;
		}

		/// <summary>
		/// Matches by reference on the ProductData instance and returns null when no entry holds
		/// it.
		/// </summary>
		public string GetIdForProduct(ProductData product)
		{
			return m_storeFrontData.products.FirstOrDefault(x => x.Value == product).Key;
		}

		/// <summary>
		/// Unlike PurchaseProduct, a null, empty or unknown id returns null instead of raising
		/// OnInvalidProduct.
		/// </summary>
		public ProductData GetProductForId(string id)
		{
			if ( !string.IsNullOrEmpty(id) && m_storeFrontData.products.ContainsKey(id) )
			{
				return m_storeFrontData.products[id];
			}
			return null;
		}
		#endregion


		#region Private Methods
		/// <summary>
		/// The start time is stamped before handing off, so the analytics duration spans the store
		/// dialog and receipt verification. If IAP is not ready, the failure comes back at once
		/// through TransactionFailed.
		/// </summary>
		void PurchaseWithRealMoney(string productID, ProductData product)
		{
			if ( !string.IsNullOrEmpty(productID) )
			{
				m_purchaseStartTime = TimeProvider.Current.UtcNow;
				m_inAppPurchase.InitiatePurchase(productID);
			}
			else
			{
				LogError(string.Format("Product {0} is invalid or malformed", productID));
				OnInvalidProduct(productID, false);
			}
		}

		/// <summary>
		/// Every cost item is checked, so listeners get the full list of shortfalls rather than
		/// only the first. Fractional amounts round up: a cost of 2.3 gold needs 3. With no
		/// inventory set, each item counts as missing. Success only raises OnPurchaseSuccess;
		/// nothing here deducts currency.
		/// </summary>
		void PurchaseWithGameCurrency(string productID, ProductData product)
		{
			if ( product.costItems.Count > 0 )
			{
				IList<CostItem> missingCosts = new List<CostItem>();
				for (int index = 0; index < product.costItems.Count; index++)
				{
					var costItem = product.costItems[index];
					if ( playerInventory == null )
					{
						LogError("Player Inventory not set on StoreFront.  Can't determine if user has enough currency!");
						missingCosts.Add(costItem);
					}
					else if ( !playerInventory.HasEnoughCurrency(costItem.costType, Mathf.CeilToInt(costItem.amount)) )
					{
						missingCosts.Add(costItem);
					}
				}

				if ( missingCosts.Count > 0 )
				{
					LogMessage(string.Format("Not enough currency for product: {0}", productID));
					OnNotEnoughCurrency(productID, product, missingCosts);
				}
				else
				{
					LogMessage(string.Format("Can afford game currency for product: {0}", productID));
					OnPurchaseSuccess(productID, product, false);
				}
			}
			else
			{
				LogMessage(string.Format("Product {0} has no costs, awarding for free", productID));
				OnPurchaseSuccess(productID, product, false);
			}
		}

		/// <summary>
		/// Analytics is sent only for new purchases, not restores. Price is the amount of the first
		/// cost item whose type is "money", or 0 if there is none. Duration is in milliseconds
		/// using the invariant culture: started 10:00:00.000 and finished 10:00:02.500 gives
		/// "2500". It is "-1" if no real-money purchase was ever started on this instance.
		/// </summary>
		void HandleRealMoneyPurchaseSuccess(string productID, string transactionID, bool wasRestored)
		{
			var product = GetProductForId(productID);
			if ( !wasRestored && DarkMatter.Instance.analytics != null )
			{
				float price = 0f;
				foreach (var costItem in product.costItems)
				{
					if ( costItem.costType == CostItem.COST_TYPE_MONEY )
					{
						price = costItem.amount;
						break;
					}
				}

				string purchaseDuration = "-1";
				if ( m_purchaseStartTime != DateTime.MinValue )
				{
					purchaseDuration = (TimeProvider.Current.UtcNow - m_purchaseStartTime).TotalMilliseconds.ToString(System.Globalization.CultureInfo.InvariantCulture);
				}

				DarkMatter.Instance.analytics.SendPurchaseEvent(productID, price, purchaseDuration, transactionID, new string[0]);
			}

			if ( OnPurchaseSuccess != null )
			{
				OnPurchaseSuccess(productID, product, wasRestored);
			}
		}

		/// <summary>
		/// The id sent to listeners is recomputed from the looked-up product, so an unknown
		/// productID reaches them as null with a null product. errorCode and details appear only in
		/// the caller's log line.
		/// </summary>
		void HandlePurchaseFailed(string productID, FailReason failReason, int errorCode, string details, bool wasRestored)
		{
			var product = GetProductForId(productID);
			if ( OnPurchaseFailed != null )
			{
				OnPurchaseFailed(GetIdForProduct(product), product, failReason, wasRestored);
			}
		}
		#endregion


		#region Public Static  Methods
		/// <summary>
		/// Call before InitializeFromManifest to capture its logs; passing null for either delegate
		/// mutes that channel.
		/// </summary>
		public static void SetLogDelegates(LogDelegate logMessage, LogDelegate logError)
		{
			_LOG = logMessage;
			_LOG_ERROR = logError;
		}
		#endregion


		#region Internal and Private Static Methods
		internal static void LogMessage(string message)
		{
			if (_LOG != null)
				_LOG(message, _SYSTEM_NAME);
		}

		internal static void LogError(string error)
		{
			if (_LOG_ERROR != null)
				_LOG_ERROR(error, _SYSTEM_NAME);
		}
		#endregion
	}
}
