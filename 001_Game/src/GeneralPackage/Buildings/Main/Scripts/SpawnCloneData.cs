using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Scene fields are filled on the base class; every stat comes from subclass overrides so each
    /// spawn source can scale them its own way.
    /// </summary>
    public abstract class SpawnCloneData
    {
        public Game.Scripts.Clone.Clone Prefab;
        public CloneSide CloneSide;
        public CloneTargetType CloneTargetType;
        public Transform SpawnPoint;
        public ParticleSystem SpawnEffect;
        /// <summary>
        /// Defaults to Random when nothing else is set.
        /// </summary>
        public TeleportDestinationType TeleportDestinationType = TeleportDestinationType.Random;
        /// <summary>
        /// Items paid from the inventory for each spawn.
        /// </summary>
        public GeneralPackage.Scripts.Inventory.ItemInstance SpawnCost;

        /// <summary>
        /// Seconds between spawns: the default spawn time.
        /// </summary>
        public float SpawnInterval => GetDefaultSpawnTime();

        /// <summary>
        /// Living clones of this data's side and target type.
        /// </summary>
        public int SpawnedCount => CloneManager.GetClones().Count(clone => clone.Data.CloneSide == CloneSide && clone.Data.CloneTargetType == CloneTargetType);

        public abstract Armor GetArmor();
        public abstract List<Weapon> GetWeapons();
        public abstract float GetMaxHp();
        public abstract float GetDefaultSpawnTime();
        /// <summary>
        /// Kept separate from GetDefaultSpawnTime so the first spawn can use its own timing.
        /// </summary>
        public abstract float GetFirstSpawnTime();
        /// <summary>
        /// Returned as double, the same type used for income values elsewhere.
        /// </summary>
        public abstract double GetKillReward();
        public abstract int GetLevel();
    }
}
