using Game.Scripts.Buildings;
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    /// <summary>
    /// Chooses the next action and position for an attacking unit; _path holds its patrol route.
    /// </summary>
    public class AttackActionResolver : UnitActionResolver
    {
        private PatrolPath _path;
        
        public AttackActionResolver(UnitAI context) : base(context)
        {
        }
        
        public override void Init()
        {
            TrySetPath();
        }

        /// <summary>
        /// Gives the patrol path back, so the side's next unit may take it.
        /// </summary>
        public override void Clear()
        {
            _path?.Clear();
            _path = null;
        }

        /// <summary>
        /// The unit goes after its enemy while it has one, and patrols otherwise.
        /// </summary>
        public override UnitActionType GetNextAction()
        {
            return EnemyData.HasEnemy() ? UnitActionType.MoveToTarget : UnitActionType.Patrol;
        }

        /// <summary>
        /// The point to attack its enemy from while the unit has one; otherwise the next point of its
        /// patrol path, or where it stands without a path.
        /// </summary>
        public override Vector3 GetNextPosition()
        {
            Vector3 position = Data.PositionHolder.GetPosition();

            if (EnemyData.HasEnemy())
                return EnemyData.Enemy.PositionHolder.GetAttackPosition(position);

            return _path != null ? _path.GetPositionAndUpdate() : position;
        }
        
        /// <summary>
        /// Takes one of the side's patrol paths the arena holds, the least used.
        /// </summary>
        private void TrySetPath()
        {
            if (_path != null || Arena.IsAwake == false || Arena.Instance.ClonePatrolPathData == null)
                return;

            _path = Arena.Instance.ClonePatrolPathData.GetPath(Data.CloneSide);
            _path?.Select();
        }
    }
}
