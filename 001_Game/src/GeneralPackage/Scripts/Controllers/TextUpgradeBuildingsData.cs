/*
 * Serializable pairing of an empty building with a value of any type T.
 */
using System;
using GeneralPackage.Buildings.Main.Scripts;

namespace GeneralPackage.Scripts.Controllers
{
    [Serializable]
    public class TextUpgradeBuildingsData<T>
    {
        public EmptyBuilding EmptyBuilding;
        public T Object;
    }
}
