/*
 * Singleton that gives the screen position of the inventory panel showing a given item asset. When
 * several panels show the same asset, the first one in the serialized list is used.
 */
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;

namespace GeneralPackage.Scripts.UI
{
    public class InventoryHud : Singleton<InventoryHud>
    {
        [SerializeField] private List<InventoryPanelUI> _panels;

        public Vector3 GetPositionItemOnScreen(ItemAsset asset) => _panels.FirstOrDefault(x => x.ItemAsset == asset)
                .transform.position;
    }
}
