// Stand-in for Unity IAP's set-up (UnityEngine.Purchasing): the builder keeps the products the game
// configures, and Initialize answers on the next frame with a store controller holding them, priced
// from catalog.json beside this file.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		ConfigurationBuilder()
		{
		}

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.RemoveAll(p => p.id == id);
			products.Add(new ProductDefinition(id, id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<ProductDefinition> definitions = builder.products.ToList();
			Host.NextFrame(() => Answer(listener, definitions));
		}

		static void Answer(IStoreListener listener, List<ProductDefinition> definitions)
		{
			StoreCatalog catalog = StoreCatalog.Load();
			List<Product> products = definitions.Select(catalog.Price).ToList();
			if (!products.Any(p => p.availableToPurchase))
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new StoreExtensionProvider());
		}
	}
}
