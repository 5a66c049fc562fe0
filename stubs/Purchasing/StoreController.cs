// Stand-in for the billing store behind Unity IAP (UnityEngine.Purchasing): prices come from
// catalog.json (embedded in this assembly), the store's data as on a store console. This store never
// takes payment: every purchase answers unpaid (OnPurchaseFailed, PaymentDeclined, on the next frame)
// and nothing here ever calls ProcessPurchase or credits anything.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
	class StoreController : IStoreController
	{
		readonly IStoreListener listener;

		public ProductCollection products { get; }

		public StoreController(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		public void InitiatePurchase(Product product)
		{
			if (product == null)
			{
				Debug.LogError("Store: trying to purchase a null product");
				return;
			}
			PurchaseFailureReason reason = product.availableToPurchase ? PurchaseFailureReason.PaymentDeclined : PurchaseFailureReason.ProductUnavailable;
			Debug.Log("Store: purchase of " + product.definition.id + " not paid (" + reason + ")");
			Host.NextFrame(() => listener.OnPurchaseFailed(product, reason));
		}
	}

	class StoreCatalog
	{
		string currency;
		string symbol;
		readonly Dictionary<string, decimal> prices = new Dictionary<string, decimal>();

		public static StoreCatalog Load()
		{
			StoreCatalog catalog = new StoreCatalog();
			using (Stream stream = typeof(StoreCatalog).Assembly.GetManifestResourceStream("Purchasing.catalog.json"))
			using (JsonDocument document = JsonDocument.Parse(stream))
			{
				JsonElement root = document.RootElement;
				catalog.currency = root.GetProperty("currency").GetString();
				catalog.symbol = root.GetProperty("symbol").GetString();
				foreach (JsonProperty price in root.GetProperty("prices").EnumerateObject())
					catalog.prices[price.Name] = price.Value.GetDecimal();
			}
			return catalog;
		}

		public Product Price(ProductDefinition definition)
		{
			decimal price;
			if (!prices.TryGetValue(definition.id, out price))
				return new Product(definition, new ProductMetadata(string.Empty, 0m, currency), false, null);
			string text = symbol + price.ToString("0.00", CultureInfo.InvariantCulture);
			return new Product(definition, new ProductMetadata(text, price, currency), true, null);
		}
	}

	class StoreExtensionProvider : IExtensionProvider
	{
		readonly IStoreExtension[] extensions = { new AppleExtensionsOnAndroid() };

		public T GetExtension<T>() where T : IStoreExtension
		{
			return extensions.OfType<T>().FirstOrDefault();
		}
	}

	// The Apple extension on an Android store: the restore runs and finds nothing to restore.
	class AppleExtensionsOnAndroid : IAppleExtensions
	{
		public void RestoreTransactions(Action<bool> callback)
		{
			Host.NextFrame(() => callback(true));
		}
	}
}
