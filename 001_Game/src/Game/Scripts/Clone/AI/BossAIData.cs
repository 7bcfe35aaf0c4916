using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public class BossAIData : UnitData, IAbilityUnitData
    {
        /// <summary>
        /// Only this class can assign MoveAgent and AnimatorHolder; the getter-only properties can
        /// be set only from a constructor.
        /// </summary>
        public MoveAgent MoveAgent { get; private set; }
        public IAnimatorHolder AnimatorHolder { get; private set; }

        public TransformRotator TransformRotator { get; }
        public CloneEnemyData CloneEnemyData { get; }

        public override AbstractEnemyData EnemyData { get; }

        public bool IsNearEnemy() { return default; }

        /// <summary>
        /// Overrides the base nearest-enemy lookup for the boss.
        /// </summary>
        public override ITargetData GetNearestEnemy() { return null; }
    }
}
