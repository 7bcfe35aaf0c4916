/*
 * ScriptableObject, created from the Game menu, that groups the purchase assets for the weekly,
 * monthly and yearly subscription options.
 */
using UnityEngine;

namespace GeneralPackage.Scripts.Common.Purchases
{
    [CreateAssetMenu(fileName = "SubscriptionAsset", menuName = "Game/SubscriptionAsset", order = 41)]
    public class SubscriptionAsset : ScriptableObject
    {
        [SerializeField]
        public PurchaseAsset WeekPurchaseAsset;
        [SerializeField]
        public PurchaseAsset MonthPurchaseAsset;
        [SerializeField]
        public PurchaseAsset YearPurchaseAsset;
    }
}
