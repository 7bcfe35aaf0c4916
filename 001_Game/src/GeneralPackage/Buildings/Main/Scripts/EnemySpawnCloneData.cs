using System.Collections.Generic;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Spawn clone data for enemy spawns; every getter returns a null or zero placeholder, so
    /// callers must handle null armor, null weapons and zero stats.
    /// </summary>
    public class EnemySpawnCloneData : SpawnCloneData
    {
        /// <summary>
        /// Holder this spawn data is bound to, set from outside.
        /// </summary>
        public EnemySpawnHolder EnemySpawnHolder;

        public override Armor GetArmor()
        {
            return null;
        }

        public override List<Weapon> GetWeapons()
        {
            return null;
        }

        public override float GetMaxHp()
        {
            return 0;
        }

        public override float GetDefaultSpawnTime()
        {
            return 0;
        }

        public override float GetFirstSpawnTime()
        {
            return 0;
        }

        public override double GetKillReward()
        {
            return 0;
        }

        public override int GetLevel()
        {
            return 0;
        }
    }
}
