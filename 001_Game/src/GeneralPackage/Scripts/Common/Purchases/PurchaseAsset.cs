/*
 * Describes one purchasable product as an asset: its store product type, per-platform store ids,
 * shop visuals, dollar value, rewards and show and lock conditions. StoreId picks the Apple id on
 * iPhone and the Google Play id on every other platform, so the editor and Android both use
 * GooglePlayId. LocalizedPrice and IsoCurrencyCode are filled in at run time by the purchase
 * controller. IsPurchased searches the shared set of completed purchases for a product whose id
 * equals StoreId, and it is false while that set is null.
 */
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Scripts.Rewards;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GeneralPackage.Scripts.Common.Purchases
{
    [CreateAssetMenu(fileName = "PurchaseAsset", menuName = "Game/PurchaseAsset", order = 41)]
    public class PurchaseAsset : ScriptableObject
    {
        public ProductType ProductType;
        public PurchaseAssetType Type;
        [SerializeField] public string InGameId;
        
        [Space]
        [Header("iOS store")]
        [SerializeField] string AppleStoreId;
        
        [SerializeField]
        [Space]
        [Header("GooglePlay Store")]
        string GooglePlayId;
        
        [Space(50)] public Sprite ShopIcon;
        public Sprite BackImage;
        public string PurchaseShopName;
        public List<string> Descriptions;
        /// <summary>
        /// Without a store the shown price is built from this value, as in "$4.99" for 4.99.
        /// </summary>
        public float Usd;
        /// <summary>
        /// SerializeReference lets this list keep subclasses of RewardData as their own types when
        /// the asset is saved.
        /// </summary>
        [SerializeReference] public List<RewardData> RewardDatas;
        [SerializeReference] public ConditionData ShowCondition;
        [SerializeReference] public ConditionData LockCondition;
        public string LocalizedPrice { get; set; }

        public decimal GetLocalizedPriceDecimal()
        {
            decimal result = decimal.Zero;
            return result;
        }
        public string IsoCurrencyCode { get; set; }
        public string LocalizedPriceString => "";
        /// <summary>
        /// The product id in the store of the running platform.
        /// </summary>
        public string StoreId => Application.platform == RuntimePlatform.IPhonePlayer ? AppleStoreId : GooglePlayId;
        public string StoreName => "";

        /// <summary>
        /// Whether the store has completed a purchase of this product in this session.
        /// </summary>
        public bool IsPurchased =>
            PurchaseController.CompletedPurchases != null &&
            PurchaseController.CompletedPurchases.Any(product => product.definition.id == StoreId);

    }
}
