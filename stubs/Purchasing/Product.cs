// Stand-in for Unity IAP (UnityEngine.Purchasing): the products, their collection, the purchase
// arguments and the enums. Product and PurchaseEventArgs have public constructors so that a test can
// build a paid purchase itself; the store stand-in never does.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum InitializationFailureReason { NoProductsAvailable }

	public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }

		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; }
		public decimal localizedPrice { get; }
		public string isoCurrencyCode { get; }

		public ProductMetadata(string priceString, decimal price, string currencyCode)
		{
			localizedPriceString = priceString;
			localizedPrice = price;
			isoCurrencyCode = currencyCode;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase { get; }
		public string receipt { get; }

		public Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase, string receipt)
		{
			this.definition = definition;
			this.metadata = metadata;
			this.availableToPurchase = availableToPurchase;
			this.receipt = receipt;
		}

		/// <summary>The same product holding a receipt (a test's paid purchase).</summary>
		public Product(Product product, string receipt)
			: this(product.definition, product.metadata, product.availableToPurchase, receipt)
		{
		}
	}

	public class ProductCollection
	{
		readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

		public ProductCollection(IEnumerable<Product> products)
		{
			foreach (Product product in products)
				byId[product.definition.id] = product;
		}

		public Product WithID(string id)
		{
			Product product;
			return id != null && byId.TryGetValue(id, out product) ? product : null;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}
}
