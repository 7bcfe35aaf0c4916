/*
 * Asset data for door buildings: how long each door takes to move and the curve it follows.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using UnityEngine;

    [CreateAssetMenu(fileName = "MoveDoorsBuildingAsset", menuName = "Game/Buildings/MoveDoorsBuildingAsset")]
    public class MoveDoorsBuildingAsset : BuildingAsset
    {
        public float MoveTime;

        public AnimationCurve MoveCurve;
    }
}
