// Stand-in for Unity IAP (not rebuilt here): a store that knows the configured products and answers
// every purchase as declined, unless a test's own call sets UnityPurchasing.TestStorePaid; then the
// purchase is processed with a receipt (JSON) built from the product id and a transaction id, which
// CrossPlatformValidator parses back. The Apple restore answers true.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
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

	public enum PurchaseProcessingResult
	{
		/// <summary>
		/// Only Complete exists here; Unity IAP also has Pending, which leaves a purchase
		/// unfinished until it is confirmed.
		/// </summary>
		Complete
	}

	/// <summary>Never raised here: the store always initializes.</summary>
	public enum InitializationFailureReason
	{
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public bool availableToPurchase { get; internal set; }
		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	/// <summary>A product's id in each store: { { id, store }, ... }.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				byStore[store] = id;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return byStore.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId;
			Product product = new Product();
			product.definition = new ProductDefinition();
			product.definition.id = id;
			product.definition.storeSpecificId = storeIDs.byStore.TryGetValue(GooglePlay.Name, out storeId) ? storeId : id;
			product.definition.type = type;
			// Every product is marked purchasable as soon as it is configured; in Unity IAP this
			// flag comes from the store's product data once initialization has finished.
			product.availableToPurchase = true;
			products.Add(product);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Set only by a test's own call: the store takes the payment. False: it is declined.</summary>
		public static bool TestStorePaid;

		/// <summary>Why an unpaid purchase fails; a test may choose another reason.</summary>
		public static PurchaseFailureReason TestFailureReason = PurchaseFailureReason.PaymentDeclined;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store();
			store.listener = listener;
			store.products.all.AddRange(builder.products);
			// The listener is called before Initialize returns, with the store as both controller
			// and extension provider; in Unity IAP initialization completes later and the listener
			// is called asynchronously.
			listener.OnInitialized(store, store);
		}
	}

	internal class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		internal IStoreListener listener;
		internal readonly ProductCollection collection = new ProductCollection();

		public ProductCollection products
		{
			get { return collection; }
		}

		public void InitiatePurchase(Product product)
		{
			if (!UnityPurchasing.TestStorePaid)
			{
				listener.OnPurchaseFailed(product, UnityPurchasing.TestFailureReason);
				return;
			}
			string transactionId = Guid.NewGuid().ToString("N");
			product.receipt = Security.CrossPlatformValidator.BuildReceipt(product.definition.id, transactionId);
			// Whatever ProcessPurchase returns is ignored here.
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(object)this;
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			callback(true);
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public enum GooglePurchaseState
	{
		Purchased
	}

	public class GooglePlayReceipt : IPurchaseReceipt
	{
		public string productID { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public string transactionID { get; internal set; }
		public GooglePurchaseState purchaseState { get; internal set; }
		public string purchaseToken { get; internal set; }
	}

	/// <summary>Never built here: the store stand-in is Google Play.</summary>
	public class AppleInAppPurchaseReceipt : IPurchaseReceipt
	{
		public string productID { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public string transactionID { get; internal set; }
		public string originalTransactionIdentifier { get; internal set; }
		public DateTime cancellationDate { get; internal set; }
		public int quantity { get; internal set; }
	}

	public class IAPSecurityException : Exception
	{
	}

	public class CrossPlatformValidator
	{
		/// <summary>
		/// The keys and bundle id are ignored, and Validate checks no signature; Unity's validator
		/// checks the receipt against them and throws IAPSecurityException when they do not match.
		/// </summary>
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
		}

		static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		// The store's receipt: {"Store":"GooglePlay","TransactionID":...,"Payload":"<the purchase as JSON>"}.
		internal static string BuildReceipt(string productId, string transactionId)
		{
			string payload = JsonSerializer.Serialize(new Dictionary<string, object>
			{
				{ "orderId", transactionId },
				{ "productId", productId },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
				{ "purchaseState", 0 },
				{ "purchaseToken", "token-" + transactionId }
			}, plain);
			return JsonSerializer.Serialize(new Dictionary<string, string>
			{
				{ "Store", GooglePlay.Name },
				{ "TransactionID", transactionId },
				{ "Payload", payload }
			}, plain);
		}

		/// <summary>Reads back a receipt that the store stand-in built; anything else throws IAPSecurityException.</summary>
		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			try
			{
				JsonElement receipt = JsonDocument.Parse(unityIAPReceipt).RootElement;
				JsonElement payload = JsonDocument.Parse(receipt.GetProperty("Payload").GetString()).RootElement;
				GooglePlayReceipt google = new GooglePlayReceipt();
				google.productID = payload.GetProperty("productId").GetString();
				google.transactionID = payload.GetProperty("orderId").GetString();
				google.purchaseDate = DateTimeOffset.FromUnixTimeMilliseconds(payload.GetProperty("purchaseTime").GetInt64()).UtcDateTime;
				google.purchaseState = (GooglePurchaseState)payload.GetProperty("purchaseState").GetInt32();
				google.purchaseToken = payload.GetProperty("purchaseToken").GetString();
				return new IPurchaseReceipt[] { google };
			}
			catch (Exception)
			{
				throw new IAPSecurityException();
			}
		}
	}

	/// <summary>Generated by the store tooling in a real build, holding obfuscated keys; none here.</summary>
	public class GooglePlayTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}

	public class AppleTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}
}

namespace UnityEngine.Store
{
	internal class Marker
	{
	}
}

namespace Google.ProtocolBuffers
{
	internal class Marker
	{
	}
}
