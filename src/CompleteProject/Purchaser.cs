using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

using System.Collections.Generic;

using Prime31;
using Firebase.Analytics;
using UnityEngine.Purchasing.Extension;
using System;

namespace CompleteProject
{
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        public static string kProductIDConsumableA = "emerald_tier_1";
        public static string kProductIDConsumableB = "emerald_tier_2";
        public static string kProductIDConsumableC = "emerald_tier_3";
        public static string kProductIDConsumableD = "emerald_tier_4";
        public static string kProductIDConsumableE = "emerald_tier_5";
        public static string kProductIDConsumableF = "emerald_tier_6";
        public static string kProductIDConsumableH = "promo_start";

        public static string kProductIDConsumableG = "remove_ads";

        private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
        private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

        private GameSettingsScript settings;

        public DaldadorSendInfoScript daldadorSendInfo;

        private void Awake()
        {
            settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

            daldadorSendInfo = GetComponent<DaldadorSendInfoScript>();
        }

        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
                InitializePurchasing();
        }

        public static IStoreController GetController()
        {
            return m_StoreController;
        }

        public static IExtensionProvider GetProvider()
        {
            return m_StoreExtensionProvider;
        }

        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            builder.AddProduct(kProductIDConsumableA, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableB, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableC, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableD, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableE, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableF, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableH, ProductType.Consumable);

            builder.AddProduct(kProductIDConsumableG, ProductType.NonConsumable);

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }


        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void BuyConsumable(string id)
        {
            // Buy the consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(id);
        }

        void BuyProductID(string productId)
        {
            if (!LanguageScript.chinese)
                FirebaseAnalytics.LogEvent(productId, new Parameter("from", "gems"));

            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retry initialization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }

        }


        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


        //  
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }


        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            bool validPurchase = true;

            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
            AppleTangle.Data(), Application.identifier);

            try
            {
                // On Google Play, result is a hash containing the response code and the original JSON as 
                // returned by the native Google Play Billing library.
                // On Apple stores, receipt contains the raw receipt as returned by APPLE_APP_STORE_RECEIPT.
                var result = validator.Validate(args.purchasedProduct.receipt);
                foreach (IPurchaseReceipt productReceipt in result)
                {
                    GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                    if (null != google)
                    {
                        if (google.packageName != "com.example.lilkraken")
                            validPurchase = false;

                        var result2 = (Dictionary<string, object>)MiniJson.JsonDecode(args.purchasedProduct.receipt);

                        string store = (string)result2["Store"];
                        string payload = (string)result2["Payload"];
                        var result3 = (Dictionary<string, object>)MiniJson.JsonDecode(payload);

                        var json = (string)result3["json"];
                        var signature = (string)result3["signature"];
                    }
                }
            }
            catch (IAPSecurityException)
            {
                Debug.Log("Invalid receipt, not unlocking content");
                validPurchase = false;
            }


            if (validPurchase)
            {
                if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableA, StringComparison.Ordinal))
                {
                    settings.MyDiamond += 15;
                }
                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableB, StringComparison.Ordinal))
                {
                    settings.MyDiamond += 50;
                }
                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableC, StringComparison.Ordinal))
                {
                    settings.MyDiamond += 100;
                }
                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableD, StringComparison.Ordinal))
                {
                    settings.MyDiamond += 250;
                }
                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableE, StringComparison.Ordinal))
                {
                    settings.MyDiamond += 500;
                }
                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableF, StringComparison.Ordinal))
                {
                    settings.MyDiamond += 1000;
                }
                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableH, StringComparison.Ordinal))
                {
                    settings.MyDiamond += 100;
                    settings.MyShield += 14;
                    settings.MySleep += 14;
                    settings.MySpeed += 14;
                    PlayerPrefs.SetInt("deviceSystemXY", 42);
                    if(GameObject.Find("Panel_settings"))
                    {
                        GameObject.Find("Panel_settings").GetComponent<SettingsScript>().Refresh();
                    }
                }
                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableG, StringComparison.Ordinal))
                {
                    PlayerPrefs.SetInt("deviceSystemXY", 42);
                    if (GameObject.Find("Panel_settings"))
                    {
                        GameObject.Find("Panel_settings").GetComponent<SettingsScript>().Refresh();
                    }
                }

                if(PlayerPrefs.GetInt("isDaldador", 0) == 1)
                {
                    decimal price = m_StoreController.products.WithID(args.purchasedProduct.definition.id).metadata.localizedPrice;
                    string currency = m_StoreController.products.WithID(args.purchasedProduct.definition.id).metadata.isoCurrencyCode;

                    Send(price, currency);
                }
            }

            return PurchaseProcessingResult.Complete;

        }

        public static void Send(decimal price, string currency)
        {
            string deviceName = SystemInfo.deviceModel;

            string url = "http://affiliate.example/aff_lsr?offer_id=YOUR_OFFER_ID&aff_id=YOUR_AFF_ID&adv_sub=" + currency + "&adv_sub2=" + deviceName.Replace(" ", string.Empty) + "&amount=" + price.ToString();

            WWW webRequest = new WWW(url);
        }



        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
        }
    }
}
