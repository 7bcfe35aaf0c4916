using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Brings a side's leader back where the old one fell, from the leader spawn data set for
    /// that side.
    /// </summary>
    public class CloneLeaderController : Singleton<CloneLeaderController>
    {
        [SerializeReference] private List<SpawnCloneData> _leaderSpawnDatas;

        /// <summary>
        /// False when no controller is in the scene or no leader spawn data is set for the side.
        /// </summary>
        public static bool TryInstantiate(CloneSide side, Vector3 position)
        {
            if (IsAwake == false) { return false; }

            var data = GetLeaderSpawnData(side);

            if (data == null) { return false; }

            var leader = Instantiate(data.Prefab, position, Quaternion.identity);
            leader.Init(data.CloneSide, data.CloneTargetType, data.GetArmor(), data.GetWeapons(), data.TeleportDestinationType,
                true, data.GetKillReward(), data.GetLevel());

            return true;
        }

        /// <summary>
        /// The leader spawn data set for the side; null when none is set.
        /// </summary>
        public static SpawnCloneData GetLeaderSpawnData(CloneSide side)
        {
            return Instance._leaderSpawnDatas.FirstOrDefault(spawnData => spawnData.CloneSide == side);
        }
    }
}
