using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public class MiningActionResolver : UnitActionResolver
    {
        public MiningActionResolver(UnitAI context) : base(context)
        {
        }

        public override void Init() { }

        public override void Clear() { }

        public override UnitActionType GetNextAction()
        {
            // A miner works the mining object it has, and looks for one otherwise.
            return EnemyData.HasEnemy() ? UnitActionType.Mine : UnitActionType.SearchMiningObject;
        }

        /// <summary>
        /// The point to work its mining object from, or where the unit stands without one.
        /// </summary>
        public override Vector3 GetNextPosition()
        {
            Vector3 position = Data.PositionHolder.GetPosition();

            return EnemyData.HasEnemy() ? EnemyData.Enemy.PositionHolder.GetAttackPosition(position) : position;
        }
    }
}
