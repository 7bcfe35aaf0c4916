using System;
using MapManagerPackage.Scripts.Buildings;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// State of <see cref="BuffBuilding"/>.
    /// </summary>
    [Serializable]
    public class BuffBuildingState : BuildingState
    {
    }
}
