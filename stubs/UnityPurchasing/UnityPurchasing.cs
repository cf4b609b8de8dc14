// Stand-in for Unity IAP (UnityEngine.Purchasing): no store is reachable, so a purchase fails with PurchasingUnavailable
// and a restore finds nothing. Only a test may set StandardPurchasingModule.TestMode_ApprovePurchases to have purchases approved.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Purchasing.Extension
{
}

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		Unknown
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : class;
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	/// <summary>Store name to the product's id in that store.</summary>
	public class IDs
	{
		internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				byStore[store] = id;
		}
	}

	public class StandardPurchasingModule
	{
		/// <summary>
		/// For tests only: when true, the stand-in store approves every purchase (a receipt is handed to
		/// ProcessPurchase) instead of failing it. Nothing in the game or host sets it.
		/// </summary>
		public static bool TestMode_ApprovePurchases;

		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		/// <summary>
		/// The module is ignored here. In Unity IAP, the modules passed in supply the store
		/// configuration.
		/// </summary>
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.RemoveAll(p => p.id == id);
			products.Add(new ProductDefinition(id, type, storeIDs?.byStore));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; }
		public ProductType type { get; }
		internal readonly Dictionary<string, string> storeIds;

		internal ProductDefinition(string id, ProductType type, Dictionary<string, string> storeIds)
		{
			this.id = id;
			this.type = type;
			this.storeIds = storeIds == null ? new Dictionary<string, string>() : new Dictionary<string, string>(storeIds);
		}
	}

	/// <summary>A product as the store knows it: no price, and a receipt only once a purchase is approved.</summary>
	public class Product
	{
		public ProductDefinition definition { get; }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
		public bool hasReceipt => !string.IsNullOrEmpty(receipt);

		internal Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public static class UnityPurchasing
	{
		/// <summary>Answers at once: the listener's OnInitialized gets a controller holding the builder's products.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Debug.Log("[UnityIAP] Initialize with " + builder.products.Count + " products: " + string.Join(", ", builder.products.Select(p => p.id + "(" + string.Join(" ", p.storeIds.Select(s => s.Key + "=" + s.Value)) + ")")));
			var store = new StandStore(listener, builder.products);
			// OnInitialized runs before Initialize returns, and the same StandStore serves as both
			// controller and extension provider. Unity IAP answers only after the store has
			// replied.
			listener.OnInitialized(store, store);
		}
	}

	class StandStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;
		readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
		readonly HashSet<Product> pending = new HashSet<Product>();
		int transactions;

		public StandStore(IStoreListener listener, List<ProductDefinition> definitions)
		{
			this.listener = listener;
			foreach (var d in definitions)
				products[d.id] = new Product(d);
		}

		public void InitiatePurchase(string productId)
		{
			Debug.Log("[UnityIAP] InitiatePurchase " + productId);
			if (productId == null || !products.TryGetValue(productId, out var product))
			{
				listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable, null)), PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (!StandardPurchasingModule.TestMode_ApprovePurchases)
			{
				Debug.Log("[UnityIAP] no store available: purchase of " + productId + " fails");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
				return;
			}
			if (pending.Contains(product))
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
				return;
			}
			transactions++;
			product.transactionID = "test-" + transactions;
			product.receipt = "{\"Store\":\"TestStore\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"" + productId + "\"}";
			Debug.Log("[UnityIAP] test mode approves " + productId + " as " + product.transactionID);
			pending.Add(product);
			if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
				pending.Remove(product);
		}

		public void ConfirmPendingPurchase(Product product)
		{
			Debug.Log("[UnityIAP] ConfirmPendingPurchase " + product?.definition.id);
			pending.Remove(product);
		}

		public T GetExtension<T>() where T : class
		{
			return this as T;
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			Debug.Log("[UnityIAP] RestoreTransactions: nothing to restore");
			// The callback always gets false here. Unity IAP's Apple restore reports true on
			// success, even when nothing is restored.
			callback?.Invoke(false);
		}
	}
}
