/*
 * Serves a spawned enemy clone's stats by reading, on every call, the spawn data held by the
 * holder's current spawn logic, so a change of that data takes effect at the next query. Only the
 * first spawn time comes from the holder's own data.
 */
using System.Collections.Generic;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Spawn clone data for enemy spawns: the stats come from the holder's current spawn data, the
    /// armour from the side's leader.
    /// </summary>
    public class EnemySpawnCloneData : SpawnCloneData
    {
        public EnemySpawnHolder EnemySpawnHolder;

        private EnemySpawnData CurrentSpawnData => EnemySpawnHolder.CurrentEnemySpawnLogic.CurrentSpawnData;

        public override Armor GetArmor()
        {
            // Returns null armour when the leader controller has no spawn data for this side.
            return CloneLeaderController.GetLeaderSpawnData(CloneSide)?.GetArmor();
        }

        public override List<Weapon> GetWeapons()
        {
            // Each call builds a new one-element list.
            return new List<Weapon> { CurrentSpawnData.Weapon };
        }

        public override float GetMaxHp()
        {
            return CurrentSpawnData.NewHp;
        }

        public override float GetDefaultSpawnTime()
        {
            return CurrentSpawnData.SpawnTime;
        }

        public override float GetFirstSpawnTime()
        {
            return EnemySpawnHolder.Data.FirstSpawnTime;
        }

        public override double GetKillReward()
        {
            return CurrentSpawnData.NewKillArmorReward;
        }

        public override int GetLevel()
        {
            return CurrentSpawnData.Level;
        }
    }
}
