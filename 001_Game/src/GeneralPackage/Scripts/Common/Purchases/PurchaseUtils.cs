/*
 * Checks an iOS purchase with the App Store receipt service: the store receipt is unwrapped to its
 * payload, posted with the shared secret, and the reply is matched against the purchase's
 * transaction. Debug builds post to the sandbox endpoint and other builds to production. When the
 * reply checks out, the purchase time is written into the data and onSuccess runs; each failure is
 * logged and onSuccess is then not called.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing.MiniJSON;

namespace GeneralPackage.Scripts.Common.Purchases
{
	public static class PurchaseUtils
	{
		private const string DebugValidateIosUrl = "https://sandbox.itunes.apple.com/verifyReceipt";
		private const string ProdValidateIosUrl = "https://buy.itunes.apple.com/verifyReceipt";

		public static void TryValidateIosPurchase(ValidatePurchaseData data,
			Action<ValidatePurchaseData> onSuccess)
		{
			// A receipt that does not deserialize to a JSON object stops validation before any
			// request is sent.
			if (!TryGetPayload(data.Product.receipt, out var payload))
			{
				Debug.LogError($"Validate processed ios error on TryGetPayload");
				return;
			}

			TryValidateIosPurchaseAsync(payload, data, onSuccess);
		}


		public static Dictionary<string, object> GetJsonWrapper(string json)
		{
			return Json.Deserialize(json) as Dictionary<string, object>;
		}

		public static bool TryGetPayload(string receipt, out string payload)
		{
			var wrapper = GetJsonWrapper(receipt);
			if (wrapper == null)
			{
				payload = null;
				return false;
			}

			payload = wrapper["Payload"] as string;
			return true;
		}

		/// <summary>
		/// Because the method is async void, the caller gets control back at the first await and
		/// learns the outcome only through onSuccess.
		/// </summary>
		private static async void TryValidateIosPurchaseAsync(string payload, ValidatePurchaseData data,
			Action<ValidatePurchaseData> onSuccess)
		{
			var jsonData = new Dictionary<string, object>();
			jsonData.Add("receipt-data", payload);
			jsonData.Add("password", GeneralSettings.Instance.PurchaseSettings.IosSecretKey);
			var json = Json.Serialize(jsonData);

			var request = new UnityWebRequest(
				Debug.isDebugBuild ? DebugValidateIosUrl : ProdValidateIosUrl,
				UnityWebRequest.kHttpVerbPOST
			);

			var bytes = System.Text.Encoding.UTF8.GetBytes(json);
			request.uploadHandler = new UploadHandlerRaw(bytes);
			request.downloadHandler = new DownloadHandlerBuffer();
			var handler = request.SendWebRequest();
			// Task.Yield hands control back on each pass until the request finishes, so the loop
			// does not block the frame.
			while (!handler.isDone)
			{
				await Task.Yield();
			}

			if (!TryGetResponseReceipt(request.downloadHandler.text, data.Product.transactionID, out var info))
			{
				Debug.LogError($"Validate processed ios error on TryGetResponseReceipt {request.result}");
				return;
			}

			// A missing or non-numeric millisecond value, such as "abc", ends validation with an
			// error log.
			if (!long.TryParse(info.purchase_date_ms, out var purchaseDateMs))
			{
				Debug.LogError($"Purchase date {info.purchase_date_ms} is not valid");
				return;
			}

			// The milliseconds are read as Unix time and turned into UTC before being stored as
			// text.
			var purchaseDate = DateTimeOffset.FromUnixTimeMilliseconds(purchaseDateMs).UtcDateTime;
			data.PurchaseTimeDate = purchaseDate.ToString();
			onSuccess?.Invoke(data);
		}

		private static bool TryGetResponseReceipt(string responseJson, string transactionId,
			out IosValidatePurchaseReceiptInfo info)
		{
			var responseWrapper = Json.Deserialize(responseJson) as Dictionary<string, object>;
			if (responseWrapper == null)
			{
				info = null;
				return false;
			}

			responseWrapper.TryGetValue("status", out var statusObject);
			// The service reports a valid receipt with status 0; MiniJSON reads whole numbers as
			// long, so any other type fails here too.
			if (!(statusObject is long status) || status != 0)
			{
				info = null;
				return false;
			}

			responseWrapper.TryGetValue("receipt", out var receiptObject);
			var receiptWrapper = receiptObject as Dictionary<string, object>;
			if (receiptWrapper == null)
			{
				info = null;
				return false;
			}

			receiptWrapper.TryGetValue("bundle_id", out var bundleIdObject);
			// A receipt issued for a different app bundle is rejected.
			if (!(bundleIdObject is string bundleId) || bundleId != Application.identifier)
			{
				info = null;
				return false;
			}

			receiptWrapper.TryGetValue("in_app", out var inAppObject);
			var responseArray = inAppObject as List<object>;
			if (responseArray == null)
			{
				info = null;
				return false;
			}

			var receipts = new List<IosValidatePurchaseReceiptInfo>();
			foreach (var item in responseArray)
			{
				var dictionary = item as Dictionary<string, object>;

				// Entries that are not JSON objects are skipped rather than failing the whole
				// reply.
				if (dictionary == null)
					continue;

				receipts.Add(new IosValidatePurchaseReceiptInfo
				{
					transaction_id = dictionary["transaction_id"] as string,
					purchase_date_ms = dictionary["purchase_date_ms"] as string,
					original_purchase_date_ms = dictionary["original_purchase_date_ms"] as string,
					product_id = dictionary["product_id"] as string
				});
			}

			// Only the in-app entry whose transaction id matches the purchase counts; with none
			// matching, validation fails.
			info = receipts.Find(i => i.transaction_id == transactionId);
			return info != null;
		}
	}
}
