/*
 * A scene singleton that holds building lists filled in the inspector. CloneBuff reads the two
 * spawn lists to hand its asset to those buildings when it activates and to clear it when it
 * deactivates. The properties return the serialized lists themselves, so changes made through them
 * change the controller's own lists.
 */
using System.Collections.Generic;
using GeneralPackage.Buildings.Main.Scripts;
using UnityEngine;
using GeneralPackage.Scripts.Common.Singleton;

namespace Game.Scripts.Buffs
{
    public class CloneBuffController : Singleton<CloneBuffController>
    {
        [SerializeField]
        private List<SpawnCloneBuilding> _spawnCloneBuildings;
        
        [SerializeField]
        private List<SpawnCloneByTriggerBuilding> _spawnCloneByTriggerBuildings;
        
        [SerializeField]
        private List<CloneBuffBuilding> _cloneBuffBuildings;
        
        [SerializeField]
        private List<CapsuleBuilding> _capsuleBuildings;
        public List<SpawnCloneBuilding> SpawnCloneBuildings => _spawnCloneBuildings;
        public List<SpawnCloneByTriggerBuilding> SpawnCloneByTriggerBuildings => _spawnCloneByTriggerBuildings;
        public List<CloneBuffBuilding> CloneBuffBuildings => _cloneBuffBuildings;
        public List<CapsuleBuilding> CapsuleBuildings => _capsuleBuildings;
    }
}
