/*
 * Keeps the reload seconds left, rewritten by the gun each frame in play.
 */
using System;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [Serializable]
    public class GunBuildingState : BuildingState
    {
        public long ReloadTime;
    }
}
