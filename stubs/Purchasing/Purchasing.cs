// Billing stand-in for Unity IAP (UnityEngine.Purchasing). It initializes at once and answers
// unpaid: every purchase fails as declined and no product has a receipt. Only a test's own call to
// MarkBoughtForTest makes a product bought.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public bool hasReceipt { get { return UnityPurchasing.s_bought.Contains(definition.id); } }
	}

	public class ProductCollection
	{
		internal List<Product> m_products = new List<Product>();
		public Product WithID(string id) { return m_products.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection m_products = new ProductCollection();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_products.m_products.Add(new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		internal static HashSet<string> s_bought = new HashSet<string>();

		/// <summary>For tests only: the store treats this product as bought.</summary>
		public static void MarkBoughtForTest(string productId) { s_bought.Add(productId); }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// Unlike Unity IAP, which reports initialization later and passes a real extension
			// provider, this stub calls OnInitialized at once, inside Initialize, with null
			// extensions.
			listener.OnInitialized(new StoreController { m_listener = listener, products = builder.m_products }, null);
		}

		class StoreController : IStoreController
		{
			internal IStoreListener m_listener;
			public ProductCollection products { get; internal set; }
			public void InitiatePurchase(string productId)
			{
				Product product = products.WithID(productId);
				// The value ProcessPurchase returns is dropped here, so returning Pending keeps
				// nothing open, whereas Unity IAP holds a pending purchase until it is confirmed.
				if (product != null && product.hasReceipt)
					m_listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else
					m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
