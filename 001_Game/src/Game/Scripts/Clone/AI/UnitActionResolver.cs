/*
 * Base for the objects that tell a unit's states which action and position come next; subclasses
 * read the unit through its AI context.
 */
using UnityEngine;
using UnityEngine.AI;

namespace Game.Scripts.Clone.AI
{
    public abstract class UnitActionResolver
    {
        public abstract UnitActionType GetNextAction();
        public abstract Vector3 GetNextPosition();

        protected UnitAI _context;

        protected UnitActionResolver(UnitAI context)
        {
            _context = context;
        }

        protected UnitAIData Data => _context.Data;
        protected CloneEnemyData EnemyData => Data.CloneEnemyData;

        public abstract void Init();
        public abstract void Clear();

        /// <summary>
        /// Restores the agent's own avoidance priority and medium-quality obstacle avoidance, for
        /// subclasses to call.
        /// </summary>
        protected void UpdateNavMeshPriority()
        {
            var moveAgent = Data.MoveAgent;
            moveAgent.Agent.avoidancePriority = moveAgent.BasePriorityAgent;
            moveAgent.Agent.obstacleAvoidanceType = ObstacleAvoidanceType.MedQualityObstacleAvoidance;
        }
    }
}
