/*
 * Editor asset with the store keys, the purchasable products, the subscription and the condition
 * for showing the shop, read through GeneralSettings.
 */
using System.Collections.Generic;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GeneralPackage.Scripts.Common.Purchases
{
	[CreateAssetMenu(fileName = "PurchaseSettingsAsset", menuName = "Game/PurchaseSettingsAsset", order = 45)]
	public class PurchaseSettingsAsset : ScriptableObject
	{
		public string AndroidPublicKey;
		public string IosSecretKey;
		public List<PurchaseAsset> PurchaseAssets;
		public SubscriptionAsset SubscriptionAsset;

		[Header("Shop")]
		[SerializeReference]
		public ConditionData ShowShopCondition;

		/// <summary>
		/// Matches the product's definition id against each StoreId and returns false with a null
		/// asset when no entry matches.
		/// </summary>
		public bool TryGetPurchaseAsset(Product product, out PurchaseAsset asset)
		{
			asset = PurchaseAssets.Find(i => i.StoreId == product.definition.id);
			return asset != null;
		}
	}
}
