// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security): Validate parses the
// Unity store receipt {"Store", "TransactionID", "Payload"}; for GooglePlay the payload holds the
// purchase data ("json": packageName, productId, orderId, purchaseTime, purchaseState, purchaseToken)
// and its "signature". There is no store key here (the tangles hold none), so the signature is NOT
// checked, only the receipt's form. Any other store, or a receipt that does not parse, throws
// IAPSecurityException.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message)
		{
		}
	}

	public interface IPurchaseReceipt
	{
		string productID { get; }
		string transactionID { get; }
		DateTime purchaseDate { get; }
	}

	public enum GooglePurchaseState { Purchased, Cancelled, Refunded }

	public class GooglePlayReceipt : IPurchaseReceipt
	{
		public string productID { get; internal set; }
		public string transactionID { get; internal set; }
		public string packageName { get; internal set; }
		public string purchaseToken { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public GooglePurchaseState purchaseState { get; internal set; }
	}

	public static class GooglePlayTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}

	public static class AppleTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
		}

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			try
			{
				return new IPurchaseReceipt[] { ParseGooglePlay(unityIAPReceipt) };
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is KeyNotFoundException || e is ArgumentException || e is FormatException)
			{
				throw new IAPSecurityException("Cannot parse the receipt: " + e.Message);
			}
		}

		static GooglePlayReceipt ParseGooglePlay(string unityIAPReceipt)
		{
			using (JsonDocument receipt = JsonDocument.Parse(unityIAPReceipt))
			{
				string store = Text(receipt.RootElement, "Store");
				if (store != "GooglePlay")
					throw new IAPSecurityException("Store not supported: " + store);
				using (JsonDocument payload = JsonDocument.Parse(Text(receipt.RootElement, "Payload")))
				{
					Text(payload.RootElement, "signature");
					using (JsonDocument data = JsonDocument.Parse(Text(payload.RootElement, "json")))
						return Receipt(data.RootElement, Text(receipt.RootElement, "TransactionID"));
				}
			}
		}

		static GooglePlayReceipt Receipt(JsonElement data, string storeTransactionID)
		{
			JsonElement orderId;
			int state = data.GetProperty("purchaseState").GetInt32();
			if (!Enum.IsDefined(typeof(GooglePurchaseState), state))
				throw new IAPSecurityException("Unknown purchaseState " + state);
			return new GooglePlayReceipt
			{
				productID = Text(data, "productId"),
				transactionID = data.TryGetProperty("orderId", out orderId) ? orderId.GetString() : storeTransactionID,
				packageName = Text(data, "packageName"),
				purchaseToken = Text(data, "purchaseToken"),
				purchaseDate = DateTimeOffset.FromUnixTimeMilliseconds(data.GetProperty("purchaseTime").GetInt64()).UtcDateTime,
				purchaseState = (GooglePurchaseState)state
			};
		}

		static string Text(JsonElement element, string name)
		{
			string text = element.GetProperty(name).GetString();
			if (text == null)
				throw new IAPSecurityException("Receipt field " + name + " is null");
			return text;
		}
	}
}
