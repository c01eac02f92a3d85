// Stand-in for the Unity engine's store (Unity Purchasing): a billing stand-in. It knows the products
// it was given, lists the prices the host hands it, and answers every purchase unpaid; only a test's
// own call to ApproveNext grants one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IPurchasingModule { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class IDs : IEnumerable
	{
		internal readonly Dictionary<string, string> ids = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (string store in stores) ids[store] = id; }
		public IEnumerator GetEnumerator() => ids.GetEnumerator();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.Add(new Product(new ProductDefinition(id, storeIDs.ids.TryGetValue(GooglePlay.Name, out string sid) ? sid : id)));
			return this;
		}
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId) { this.id = id; this.storeSpecificId = storeSpecificId; }
		public string id { get; }
		public string storeSpecificId { get; }
	}

	public class ProductMetadata
	{
		/// <summary>The price the store lists for the product; empty when it lists none.</summary>
		public string localizedPriceString { get; set; } = string.Empty;
	}

	public class Product
	{
		public Product(ProductDefinition definition) { this.definition = definition; }
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; } = new ProductMetadata();
		public bool availableToPurchase => true;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all;
		internal ProductCollection(List<Product> all) { this.all = all; }
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			foreach (Product p in builder.products)
				if (StandInStore.Prices.TryGetValue(p.definition.id, out string price)) p.metadata.localizedPriceString = price;
			StandInStore.Current = new StandInStore(listener, builder.products);
			listener.OnInitialized(StandInStore.Current, StandInStore.Current);
		}
	}

	/// <summary>The store the game was initialized with; every purchase it is asked for is declined
	/// unless a test approves it.</summary>
	public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		public static StandInStore Current { get; internal set; }
		/// <summary>The price listed for each product id, as the host hands it.</summary>
		public static IDictionary<string, string> Prices { get; set; } = new Dictionary<string, string>();
		private readonly IStoreListener _listener;
		private bool _approveNext;

		internal StandInStore(IStoreListener listener, List<Product> products) { _listener = listener; this.products = new ProductCollection(products); }

		public ProductCollection products { get; }
		/// <summary>The ids of every product the game asked to buy.</summary>
		public List<string> Asked { get; } = new List<string>();

		/// <summary>For a test's own call only: the next purchase is paid.</summary>
		public void ApproveNext() => _approveNext = true;

		public void InitiatePurchase(Product product)
		{
			Asked.Add(product.definition.id);
			if (!_approveNext) { _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
			_approveNext = false;
			_listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		public T GetExtension<T>() => (T)(object)this;
		public void RestoreTransactions(Action<bool> callback) => callback(false);
	}
}

namespace UnityEngine.Purchasing.Security
{
	/// <summary>Empty: nothing uses this namespace but a using line, and a namespace needs a type.</summary>
	public static class Placeholder { }
}
