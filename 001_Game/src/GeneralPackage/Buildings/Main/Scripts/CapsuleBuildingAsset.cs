using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Adds no fields; the subtype only lets capsule buildings pick their own assets.
    /// </summary>
    [CreateAssetMenu(fileName = "CapsuleBuildingAsset", menuName = "Game/Buildings/CapsuleBuildingAsset")]
    public class CapsuleBuildingAsset : BuildingAsset
    {
        
    }
}
