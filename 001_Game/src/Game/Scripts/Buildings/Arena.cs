namespace Game.Scripts.Buildings
{
    using System.Collections.Generic;
    using GeneralPackage.Scripts.Common.Singleton;
    using GeneralPackage.Scripts.Controllers;
    using Game.Scripts.ArenaEvent;
    using Game.Scripts.Clone.AI;
    using UnityEngine;

    /// <summary>
    /// Scene-wide holder of the references bosses need: spawn points, health bar anchor and patrol
    /// path. Values come only from the inspector; Init starts the arena's events.
    /// It also holds the clones' patrol paths per side.
    /// </summary>
    public class Arena : Singleton<Arena>
    {
        /// <summary>
        /// Read-only views of the serialized fields, so other scripts cannot reassign them at
        /// runtime.
        /// </summary>
        public MiningController MiningController => _miningController;
        public ArenaEventController ArenaEventController => _arenaEventController;
        public List<Transform> BossSpawnPoints => _bossSpawnPoints;
        public Transform BossHealthBarPoint => _bossHealthBarPoint;
        public PatrolPathData BossPatrolPathData => _bossPatrolPathData;
        public AllPatrolPathData ClonePatrolPathData => _clonePatrolPathData;

        [SerializeField] private MiningController _miningController;
        [SerializeField] private ArenaEventController _arenaEventController;
        [SerializeField] private List<Transform> _bossSpawnPoints;
        [SerializeField] private Transform _bossHealthBarPoint;
        [SerializeField] private PatrolPathData _bossPatrolPathData;
        [SerializeField] private AllPatrolPathData _clonePatrolPathData;
        
        public void Init()
        {
            if (_arenaEventController != null)
                _arenaEventController.Init();
        }
    }
}
