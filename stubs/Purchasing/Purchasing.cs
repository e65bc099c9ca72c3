// App store stand-in for UnityEngine.Purchasing (Unity IAP): the store is not reachable here, so
// initialization fails and nothing is priced or bought. Only a test's own switch
// (StandardPurchasingModule.TestStoreReachable / TestCompletePurchases) makes it answer.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }
	public enum InitializationFailureReason { NoProductsAvailable }
	public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public interface IExtensionProvider { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class ProductMetadata
	{
		/// <summary>
		/// Never set here, so always null, where the real store fills in the localized price.
		/// </summary>
		public string localizedPriceString { get; }
	}

	public class Product
	{
		public ProductDefinition definition { get; } = new ProductDefinition();
		public ProductMetadata metadata { get; } = new ProductMetadata();
		public bool availableToPurchase { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> mAll = new List<Product>();

		// null for an unknown id
		public Product WithID(string id)
		{
			return mAll.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		// Test switches, off by default; only a test sets them (and clears them again).
		public static bool TestStoreReachable;
		public static bool TestCompletePurchases;

		// For Engine.Reset (called from the engine stand-in's StandIns.Reset).
		internal static void Reset()
		{
			TestStoreReachable = TestCompletePurchases = false;
		}

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> mProducts = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			mProducts.Add(new ProductDefinition { id = id });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		class Controller : IStoreController, IExtensionProvider
		{
			public IStoreListener mListener;
			public ProductCollection products { get; } = new ProductCollection();

			public void InitiatePurchase(string productId)
			{
				Product product = products.WithID(productId);
				if (product == null)
				{
					product = new Product();
					product.definition.id = productId;
				}
				Console.Out.WriteLine("store: purchase " + product.definition.id);
				// Where Unity IAP asks the store, the outcome here comes only from
				// availableToPurchase and TestCompletePurchases, and ProcessPurchase's result is
				// ignored.
				if (!product.availableToPurchase)
					mListener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				else if (StandardPurchasingModule.TestCompletePurchases)
					mListener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else
					mListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		/// <summary>
		/// Calls back at once on the caller's thread and fails unless TestStoreReachable is set;
		/// Unity IAP answers later, from the store.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (!StandardPurchasingModule.TestStoreReachable)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			Controller controller = new Controller { mListener = listener };
			foreach (ProductDefinition definition in builder.mProducts)
			{
				Product product = new Product { availableToPurchase = true };
				product.definition.id = definition.id;
				controller.products.mAll.Add(product);
			}
			listener.OnInitialized(controller, controller);
		}
	}
}
