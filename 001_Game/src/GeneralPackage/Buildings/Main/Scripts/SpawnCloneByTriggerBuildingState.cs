using System;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Serializable so it can be saved; besides BuildingState it keeps the base info's progress.
    /// </summary>
    [Serializable]
    public class SpawnCloneByTriggerBuildingState : BuildingState
    {
        /// <summary>
        /// Base info progress from 0 to 1; 1 once a clone has spawned.
        /// </summary>
        public float StartBaseInfoState;

        /// <summary>
        /// Spawn data the building builds each session; not saved.
        /// </summary>
        [NonSerialized] public DynamicSpawnCloneData SpawnData;

        /// <summary>
        /// Raised by the building when it is bought, i.e. its site is paid in full.
        /// </summary>
        [NonSerialized] public Action OnBought;
    }
}
