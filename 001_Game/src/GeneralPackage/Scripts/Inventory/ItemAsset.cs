using GeneralPackage.Scripts.FlightItems;
using UnityEngine;


namespace GeneralPackage.Scripts.Inventory
{
    [CreateAssetMenu(fileName = "ItemAsset", menuName = "Game/ItemAsset")]
    public class ItemAsset : ScriptableObject
    {
        /// <summary>
        /// Key into the inventory and ItemResources; it must be unique across item assets.
        /// </summary>
        public string Id;
        public Sprite Sprite;
        public FlightItem FlightItemPrefab;
        /// <summary>
        /// TextMeshPro sprite name; when empty, items print as plain "Id = Count".
        /// </summary>
        public string TextSpriteName;

        /// <summary>
        /// The TextMeshPro sprite tag of the item; empty when it has no sprite name.
        /// </summary>
        public string GetIconString()
        {
            if (string.IsNullOrEmpty(TextSpriteName))
                return string.Empty;

            return $"<sprite name=\"{TextSpriteName}\">";
        }
    }
}
