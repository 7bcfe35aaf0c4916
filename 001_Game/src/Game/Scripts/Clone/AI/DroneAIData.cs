using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public class DroneAIData : UnitData, IAbilityUnitData
    {
        /// <summary>
        /// Only this class can assign DroneMove; DronePoint has a private setter too.
        /// </summary>
        public DroneMove DroneMove { get; private set; }

        public TransformRotator TransformRotator { get; }
        public IAnimatorHolder AnimatorHolder { get; private set; }
        public CloneEnemyData CloneEnemyData { get; }

        public override AbstractEnemyData EnemyData { get; }

        public Transform DronePoint { get; private set; }

        public bool IsNearEnemy() { return default; }

        /// <summary>
        /// Overrides the base nearest-enemy lookup for the drone.
        /// </summary>
        public override ITargetData GetNearestEnemy() { return default; }
    }
}
