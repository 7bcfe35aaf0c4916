/*
 * Carries a store product through iOS validation together with its name, prices and purchase time.
 * The values are set in the constructor and exposed read-only, except PurchaseTimeDate, which
 * validation overwrites with the time the store reply reports.
 */
using UnityEngine.Purchasing;

namespace GeneralPackage.Scripts.Common.Purchases
{
	public class ValidatePurchaseData
	{
		private Product _product;

		private string _productName;
		private float _localCurrencyValueForAnalytics;

		public string PurchaseTimeDate;

		private decimal _localizedPrice;

		public ValidatePurchaseData(Product product, string productName, float localCurrencyValueForAnalytics,
			decimal localizedPrice, string purchaseTimeDate)
		{
			_product = product;
			_productName = productName;
			_localCurrencyValueForAnalytics = localCurrencyValueForAnalytics;
			_localizedPrice = localizedPrice;
			PurchaseTimeDate = purchaseTimeDate;
		}

		public Product Product => _product;

		public string ProductName => _productName;

		public float LocalCurrencyValueForAnalytics => _localCurrencyValueForAnalytics;

		public decimal LocalizedPrice => _localizedPrice;

		/// <summary>
		/// Validation reads Product.receipt, so data without a product or a receipt cannot be
		/// checked.
		/// </summary>
		public bool IsValid => _product != null && _product.receipt != null;
	}
}
