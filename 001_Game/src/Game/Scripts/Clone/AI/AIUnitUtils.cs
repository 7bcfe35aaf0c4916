/*
 * Static helpers, most of them extension methods, for distance and position tests between points,
 * unit AIs, targets, position holders and move agents. The distance test compares squared lengths,
 * so no square root is taken.
 */
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public static class AIUnitUtils
    {
        /// <summary>
        /// True when the two points are at most stopDistance apart. For (0,0,0) and (3,4,0) with
        /// stopDistance 5, both sides are 25, so a point exactly on the boundary counts as near.
        /// </summary>
        public static bool IsNear(Vector3 first, Vector3 second, float stopDistance)
        { return (first - second).sqrMagnitude <= stopDistance * stopDistance; }
        public static bool IsNear(this UnitAI unitAI, Vector3 second, float stopDistance)
        { return default; }
        public static float AttackSqrMagnitude(this ITargetData first, ITargetData second)
        { return default; }
        public static float SqrMagnitude(this ITargetData first, ITargetData second)
        { return default; }
        public static bool InCone(this ITargetData main, ITargetData from, float maxAngle, float maxDistance)
        { return default; }
        public static bool CheckEnemyInFront(this ITargetData main, ITargetData enemy, float angle)
        { return default; }
        public static bool CheckEnemyInFront(Vector3 forward,Vector3 mainPosition, Vector3 enemyPosition, float angle)
        { return default; }
        public static bool IsNear(this IPositionHolder positionHolder, Vector3 second)
        { return default; }
        public static bool IsNear(this IPositionHolder positionHolder, Vector3 second, float cloneDistanceTolerance)
        { return default; }
        public static bool IsNearTarget(this MoveAgent moveAgent)
        { return default; }
    }
}
