using System.Collections.Generic;
using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Common.Convert;
using UnityEngine.Purchasing;

namespace GeneralPackage.Scripts.Common.Purchases
{
	public static class SubscribePurchaseManager
	{
		private const long SubscriptionBuffTime = 24 * 60 * 60;

		private static List<PurchaseAsset> _subscriptions = new List<PurchaseAsset>();

		public static void LoadSubscription(PurchaseAsset purchaseAsset, SubscriptionInfo subscriptionInfo)
		{
			UpdateSubscriptionBuff(purchaseAsset.Reward, subscriptionInfo);
		}

		private static void UpdateSubscriptionBuff(BuffAsset buffAsset, SubscriptionInfo subscriptionInfo)
		{
			if (BuffManager.TryGetActiveIfExist(buffAsset, out var buff))
				ClearSubscriptionBuff(buffAsset);

			var expireDate = subscriptionInfo.getExpireDate();
			var isSubscribed = subscriptionInfo.isSubscribed() == Result.True;

			if (!isSubscribed)
				return;

			var timeToExpire = (expireDate - subscriptionInfo.getPurchaseDate()).TotalSeconds;

			Buff subscribeBuff = buffAsset.GetNewBuff();
			// here is the 24 hours buff for correct subscription cycle saving without issues
			subscribeBuff.SetDuration(SubscriptionBuffTime);
			subscribeBuff.SecondsToExpire = (long)timeToExpire;
			subscribeBuff.SetDebugSource(subscriptionInfo);
			BuffManager.AddBuff(subscribeBuff);
		}

		public static void ClearSubscription(PurchaseAsset asset)
		{
			ClearSubscriptionBuff(asset.Reward);
		}

		private static void ClearSubscriptionBuff(BuffAsset buffAsset)
		{
			if (!BuffManager.TryGetActiveIfExist(buffAsset, out var buff))
				return;

			BuffManager.RemoveBuff(buff);
		}

		public static void ClearRemainingSubscriptions()
		{
			var purchaseAssets = PurchaseSettingsAsset.I.PurchaseAssets.FindAll(i => i.PurchaseType == ProductType.Subscription);
			foreach (var purchaseAsset in purchaseAssets)
			{
				if (BuffManager.TryGetActiveIfExist(purchaseAsset.Reward, out var buff))
					ClearSubscriptionBuff(purchaseAsset.Reward);
			}
		}
	}
}
