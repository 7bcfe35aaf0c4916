/*
 * Buff asset created from the editor's Game/Buffs menu; it adds nothing to what BuffAsset has.
 */
namespace Game.Scripts.Buffs
{
    using GeneralPackage.Items.Scripts.PickUpItems;
    using GeneralPackage.Scripts.Inventory;
    using MapManagerPackage.Scripts.Conditions;
    using UI;
    using UnityEngine;

    [CreateAssetMenu(fileName = "AidKitBuffAsset", menuName = "Game/Buffs/AidKitBuffAsset")]
    public class AidKitBuffAsset : BuffAsset
    {
    }
}
