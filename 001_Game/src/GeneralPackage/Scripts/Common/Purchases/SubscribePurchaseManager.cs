/*
 * Turns a subscription's store state into the buff that its purchase rewards give. Loading first
 * removes any buff already present, then, if the store says it is subscribed, adds the buff with a
 * fixed one-day cycle and the seconds until expiry, and saves. The clear methods remove that buff
 * for one product or for every subscription product in the purchase settings.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Common.Convert;
using GeneralPackage.Scripts.Rewards;
using UnityEngine.Purchasing;

namespace GeneralPackage.Scripts.Common.Purchases
{
	public static class SubscribePurchaseManager
	{
		/// <summary>
		/// One day in seconds: 24 × 60 × 60 = 86400.
		/// </summary>
		private const long SubscriptionBuffTime = 24 * 60 * 60;

		private static List<PurchaseAsset> _subscriptions = new List<PurchaseAsset>();

		public static void LoadSubscription(PurchaseAsset purchaseAsset, SubscriptionInfo subscriptionInfo)
		{
			UpdateSubscriptionBuff(GetSubscriptionBuff(purchaseAsset), subscriptionInfo);
		}

		private static void UpdateSubscriptionBuff(BuffAsset buffAsset, SubscriptionInfo subscriptionInfo)
		{
			if (BuffController.Instance.TryGetBuff(buffAsset, out var buff))
				ClearSubscriptionBuff(buffAsset);

			var expireDate = subscriptionInfo.getExpireDate();
			var isSubscribed = subscriptionInfo.isSubscribed() == Result.True;

			if (!isSubscribed)
				return;

			// The span runs from purchase to expiry, so a seven-day subscription gives 604800
			// seconds whatever the current time is.
			var timeToExpire = (expireDate - subscriptionInfo.getPurchaseDate()).TotalSeconds;

			BuffController.Instance.AddBuff(buffAsset);

			// Re-reads the buff that was just added, so its timing can be set on the live instance
			// before saving.
			if (!BuffController.Instance.TryGetBuff(buffAsset, out Buff subscribeBuff))
				return;

			// here is the 24 hours buff for correct subscription cycle saving without issues
			subscribeBuff.State.Data.Time.Value = SubscriptionBuffTime;
			subscribeBuff.SecondsToExpire = (long)timeToExpire;
			SaveManager.Save();
		}

		/// <summary>
		/// The buff that the purchase's rewards give; null when none of them gives a buff.
		/// </summary>
		private static BuffAsset GetSubscriptionBuff(PurchaseAsset purchaseAsset)
		{
			return purchaseAsset.RewardDatas?.OfType<GiveBuffRewardData>().FirstOrDefault()?.BuffAsset;
		}

		public static void ClearSubscription(PurchaseAsset asset)
		{
			ClearSubscriptionBuff(GetSubscriptionBuff(asset));
		}

		private static void ClearSubscriptionBuff(BuffAsset buffAsset)
		{
			if (!BuffController.Instance.TryGetBuff(buffAsset, out var buff))
				return;

			BuffController.Instance.RemoveBuff(buff);
		}

		public static void ClearRemainingSubscriptions()
		{
			// Only products of type Subscription are visited, and only those whose buff is
			// currently active are cleared.
			var purchaseAssets = GeneralSettings.Instance.PurchaseSettings.PurchaseAssets.FindAll(i => i.ProductType == ProductType.Subscription);
			foreach (var purchaseAsset in purchaseAssets)
			{
				if (BuffController.Instance.TryGetBuff(GetSubscriptionBuff(purchaseAsset), out var buff))
					ClearSubscriptionBuff(GetSubscriptionBuff(purchaseAsset));
			}
		}
	}
}
