/*
 * Spawn data for the player's clones, where armor and weapons come from the upgrade controller for
 * the clone target type. The level is derived from that gear, and max hp and kill reward are zero.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using System.Collections.Generic;
    using Game.Scripts.Upgrades;

    public class PlayerSpawnCloneData : SpawnCloneData
    {
        public float FirstSpawnTime;

        public float DefaultSpawnTime;

        /// <summary>
        /// The clones wear the gear their type has reached.
        /// </summary>
        public override Armor GetArmor()
        {
            return UpgradeController.Instance.GetCloneArmor(CloneTargetType);
        }

        public override List<Weapon> GetWeapons()
        {
            return UpgradeController.Instance.GetCloneWeapons(CloneTargetType);
        }

        public override float GetMaxHp()
        {
            return default;
        }

        public override float GetDefaultSpawnTime()
        {
            return DefaultSpawnTime;
        }

        public override float GetFirstSpawnTime()
        {
            return default;
        }

        public override double GetKillReward()
        {
            return default;
        }

        public override int GetLevel()
        {
            // Armor and weapons are fetched again on each call, so the level follows the upgrades
            // as they are when it is asked for.
            return CloneLevelHelper.GetLevel(GetArmor(), GetWeapons());
        }
    }
}
