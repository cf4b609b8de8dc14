/*
 * Unity IAP calls into this class through IStoreListener. Every result, whether initialization, a
 * purchase, a failure or a restore, is copied out to the registered listeners. A purchase is sent
 * to the store by its platform id and remembered in _purchasing. ProcessPurchase queues every
 * store answer and drains the queue at once only for that remembered purchase or during a restore.
 * Each queued item is confirmed to the store only after the listeners have seen it. Because
 * ProcessPurchase returns Pending, the store keeps a purchase until it is confirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.App.InAppPurchaser.Data;
using LanvaTia.App.InAppPurchaser.Events;
using LanvaTia.App.InAppPurchaser.Interface;
using LanvaTia.App.InAppPurchaser.Purchaser;
using Zenject;
using Product = LanvaTia.App.InAppPurchaser.Data.Product;
using StoreProduct = UnityEngine.Purchasing.Product;

/// <summary>
/// The game's in-app purchaser over Unity IAP. Products are PurchaseConfig.InAppBundles: keyed by
/// iap id, known to the store by their platform product id. The store is set up once the global
/// data is loaded; until it answers, OnCheckPriceCache is true and nothing can be bought. Every
/// outcome goes to all listeners. A purchase the store hands over unasked (left pending by an
/// earlier session) waits in a queue until ProcessProductQueue delivers it.
/// </summary>
public class PurchaseManager : AbstractGameSystem, IPurchaser, IStoreListener
{
	[Inject] private GameData _gameData;

	private readonly List<IPurchaseListener> _listeners = new List<IPurchaseListener>();
	/// <summary>
	/// Each entry pairs the store's product with whether it arrived from a purchase or from a
	/// restore.
	/// </summary>
	private readonly Queue<KeyValuePair<StoreProduct, PurchaseStatus>> _productQueue = new Queue<KeyValuePair<StoreProduct, PurchaseStatus>>();
	private IStoreController _controller;
	private IExtensionProvider _extensions;
	/// <summary>
	/// Store id of the purchase this manager started last. It is cleared when that purchase
	/// succeeds or fails.
	/// </summary>
	private string _purchasing;
	/// <summary>
	/// True between the start of a restore and its callback, so that purchases arriving in between
	/// are marked Restoring and delivered at once.
	/// </summary>
	private bool _restoring;

	private Dictionary<string, Product> Bundles
	{
		get { return _gameData.GetGlobalData<PurchaseConfig>().InAppBundles; }
	}

	void Start()
	{
		_gameData.OnGlobalDataLoaded += OnGlobalDataLoaded;
	}

	void OnDestroy()
	{
		_gameData.OnGlobalDataLoaded -= OnGlobalDataLoaded;
	}

	private void OnGlobalDataLoaded()
	{
		// Guards against initializing the store again if global data loads a second time.
		if (_controller == null)
			InitProduct(Bundles.Values.Cast<IProduct>().ToList());
	}

	public void AddListener(IPurchaseListener listener)
	{
		// Adding the same listener twice is ignored, so it gets each event only once.
		if (!_listeners.Contains(listener))
			_listeners.Add(listener);
	}

	public void SetListener(IPurchaseListener listener)
	{
		_listeners.Clear();
		AddListener(listener);
	}

	public void InitProduct(List<IProduct> products)
	{
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (var product in products)
			builder.AddProduct(StoreId(product), (ProductType)product.Type, null);
		// The store answers later, through OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// True while the store has not answered: prices are not the store's and purchases are refused.
	/// </summary>
	public bool OnCheckPriceCache()
	{
		return _controller == null;
	}

	public IProduct GetProductWithId(string id)
	{
		// For a missing key, FirstOrDefault gives a default pair whose Value is null, so unknown
		// ids yield null.
		return Bundles.FirstOrDefault(x => x.Key == id).Value;
	}

	public IProduct GetProductWithProductId(string productId)
	{
		return Bundles.Values.FirstOrDefault(x => x.GetProductId() == productId);
	}

	public string GetProductKeyWithProductId(string productId)
	{
		return Bundles.FirstOrDefault(x => x.Value.GetProductId() == productId).Key;
	}

	/// <summary>
	/// The store's localized price, or empty when the store gave none.
	/// </summary>
	public string GetPriceWithId(string id)
	{
		var product = GetProductWithId(id);
		return product != null && product.ProductMeta != null ? product.ProductMeta.localizedPriceString : string.Empty;
	}

	public PurchaseType GetPurchaseTypeWithId(string id)
	{
		var product = GetProductWithId(id);
		// An unknown id reports Consumable.
		return product != null ? product.Type : PurchaseType.Consumable;
	}

	public void PurchaseProductWithId(string id)
	{
		var product = GetProductWithId(id);
		if (product == null)
		{
			// This failure is reported under the iap id, while the failures below use the store
			// id.
			Failed(id, PurchaseFailedReason.ProductUnavailable);
			return;
		}
		PurchaseProduct(product);
	}

	public void PurchaseProduct(IProduct product)
	{
		string productId = StoreId(product);
		if (_controller == null)
		{
			Failed(productId, PurchaseFailedReason.PurchasingUnavailable);
			return;
		}
		_purchasing = productId;
		_controller.InitiatePurchase(productId);
	}

	public void RestoreProduct()
	{
		if (_extensions == null)
		{
			Restored(false);
			return;
		}
		_restoring = true;
		// The restore goes through the Apple extension. Its bool result is passed on to the
		// listeners.
		_extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
		{
			_restoring = false;
			Restored(result);
		});
	}

	/// <summary>
	/// Hands every queued purchase to the listeners, then confirms it to the store.
	/// </summary>
	public void ProcessProductQueue()
	{
		while (_productQueue.Count > 0)
		{
			var entry = _productQueue.Dequeue();
			StoreProduct product = entry.Key;
			var purchased = new PurchasedProduct
			{
				ProductId = product.definition.id,
				MetaData = Meta(product.definition.id),
				Receipt = product.receipt,
				TransactionId = product.transactionID,
				Status = entry.Value
			};
			Debug.Log("[PurchaseManager] purchased " + purchased.ProductId + " (" + purchased.Status + ")");
			// Iterating a copy lets a listener add or remove listeners from inside its callback.
			foreach (var listener in _listeners.ToArray())
				listener.OnPurchaseSuccess(purchased);
			// Confirmation comes after the listeners have been notified. An item that was never
			// dequeued stays pending in the store.
			_controller.ConfirmPendingPurchase(product);
		}
	}

	#region IStoreListener
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		_controller = controller;
		_extensions = extensions;
		// Gives listeners every configured product's store id and its current metadata.
		List<IPurchasedProduct> products = Bundles.Values.Select(p => (IPurchasedProduct)new PurchasedProduct { ProductId = p.GetProductId(), MetaData = p.ProductMeta }).ToList();
		foreach (var listener in _listeners.ToArray())
			listener.OnInitialized(products);
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.LogError("[PurchaseManager] store unavailable: " + error);
		// Maps the store's reason to the game's enum by name. This relies on the two enums sharing
		// member names.
		var result = (InitPurchaseResult)Enum.Parse(typeof(InitPurchaseResult), error.ToString());
		foreach (var listener in _listeners.ToArray())
			listener.OnInitializeFailed(result);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		string productId = e.purchasedProduct.definition.id;
		// Every purchase is queued. One the store hands over unasked stays queued until
		// ProcessProductQueue is called.
		_productQueue.Enqueue(new KeyValuePair<StoreProduct, PurchaseStatus>(e.purchasedProduct, _restoring ? PurchaseStatus.Restoring : PurchaseStatus.Purchasing));
		if (_restoring || productId == _purchasing)
		{
			_purchasing = null;
			ProcessProductQueue();
		}
		return PurchaseProcessingResult.Pending;
	}

	public void OnPurchaseFailed(StoreProduct product, PurchaseFailureReason reason)
	{
		if (product.definition.id == _purchasing)
			_purchasing = null;
		Failed(product.definition.id, (PurchaseFailedReason)Enum.Parse(typeof(PurchaseFailedReason), reason.ToString()));
	}
	#endregion

	private void Failed(string productId, PurchaseFailedReason reason)
	{
		Debug.Log("[PurchaseManager] purchase of " + productId + " failed: " + reason);
		// Failures carry the Purchasing status. Their metadata is null when the id matches no
		// configured product.
		var purchased = new PurchasedProduct { ProductId = productId, MetaData = Meta(productId), Status = PurchaseStatus.Purchasing };
		foreach (var listener in _listeners.ToArray())
			listener.OnPurchaseFailed(purchased, reason);
	}

	private void Restored(bool result)
	{
		Debug.Log("[PurchaseManager] restore finished: " + result);
		foreach (var listener in _listeners.ToArray())
			listener.OnRestored(result);
	}

	private ProductMetadata Meta(string productId)
	{
		var product = GetProductWithProductId(productId);
		return product != null ? product.ProductMeta : null;
	}

	private static string StoreId(IProduct product)
	{
		// An empty string for a null ProductId keeps store registration and lookups working.
		return product.ProductId == null ? string.Empty : product.ProductId.getId;
	}
}
