// Stand-in for the Unity In-App Purchasing service (a billing service, not rebuilt): the store
// starts with the products it is given and answers every purchase unpaid, unless a test sets
// UnityPurchasing.paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IPurchasingModule { }
	public interface IExtensionProvider { }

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

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> products = new List<ProductDefinition>();

		/// <summary>
		/// The module argument is ignored in this stub, while Unity's builder takes its store setup
		/// from it.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Only a test sets this: the stand-in store then takes every purchase as paid.</summary>
		public static bool paid;

		/// <summary>
		/// Initialization completes inside this call in this stub, with OnInitialized running
		/// before Initialize returns, whereas Unity's completes asynchronously.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			StoreController store = new StoreController { listener = listener };
			store.products.all.AddRange(builder.products.Select(d => new Product { definition = d }));
			listener.OnInitialized(store, store);
		}

		class StoreController : IStoreController, IExtensionProvider
		{
			internal IStoreListener listener;
			public ProductCollection products { get; } = new ProductCollection();

			/// <summary>
			/// In this stub the answer is immediate and depends only on paid, whereas Unity waits
			/// for the platform store's result.
			/// </summary>
			public void InitiatePurchase(Product product) {
				Debug.Log("Store: purchase of " + product.definition.id + (paid ? " paid" : " unpaid"));
				if (paid)
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
