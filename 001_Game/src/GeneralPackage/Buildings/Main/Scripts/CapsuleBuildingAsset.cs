using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Lets capsule buildings pick their own assets, with the condition that refreshes the
    /// capsule's clone while it is locked.
    /// </summary>
    [CreateAssetMenu(fileName = "CapsuleBuildingAsset", menuName = "Game/Buildings/CapsuleBuildingAsset")]
    public class CapsuleBuildingAsset : BuildingAsset
    {
        [SerializeReference] public ConditionData UpgradeBuildingConditionData;
    }
}
