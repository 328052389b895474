// Stands in for the Unity IAP store API (namespace UnityEngine.Purchasing): a plain store that initializes at once
// with the products the game registered and answers every purchase unpaid (the listener's OnPurchaseFailed).
// Product and PurchaseEventArgs have public constructors so a test can build a paid purchase itself.
using System;
using System.Collections;
using System.Collections.Generic;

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
		Complete
	}

	public enum InitializationFailureReason
	{
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	// Store-specific ids, filled by a collection initializer: { {"id", "Store"}, ... }.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (var store in stores)
			{
				_ids[store] = id;
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return _ids.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id)
		{
			this.id = id;
		}

		public string id { get; private set; }
	}

	public class Product
	{
		public Product(ProductDefinition definition, string receipt)
		{
			this.definition = definition;
			this.receipt = receipt;
		}

		public ProductDefinition definition { get; private set; }

		public string receipt { get; private set; }

		public bool hasReceipt
		{
			get { return !string.IsNullOrEmpty(receipt); }
		}
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();

		private StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			return _instance;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		private ConfigurationBuilder()
		{
		}

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.Add(new Product(new ProductDefinition(id), null));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Initializes at once: the listener gets the store holding the products the game registered.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StubStore(listener, builder.products);
			listener.OnInitialized(store, store);
		}
	}

	// The store itself: no purchase is ever paid; restoring finds nothing.
	internal class StubStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		private readonly IStoreListener _listener;
		private readonly List<Product> _products;

		internal StubStore(IStoreListener listener, List<Product> products)
		{
			_listener = listener;
			_products = products;
		}

		public void InitiatePurchase(string productId)
		{
			var product = _products.Find(p => p.definition.id == productId);
			_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>()
		{
			return this is T extension ? extension : default(T);
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}
	}
}
