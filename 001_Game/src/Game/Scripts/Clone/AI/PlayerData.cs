using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public class PlayerData : UnitData
    {
        private readonly DummyEnemyData _dummyEnemyData;
        
        /// <summary>
        /// The player's own drones gather at DronePoint.
        /// </summary>
        public Transform DronePoint { get; }

        public PlayerData(IPositionHolder positionHolder, Transform dronePoint, CloneTargetType cloneTargetType)
            : base(CloneSide.Player, cloneTargetType, positionHolder)
        {
            DronePoint = dronePoint;
            _dummyEnemyData = new DummyEnemyData();
        }
        
        public override AbstractEnemyData EnemyData
        {
            get { return _dummyEnemyData; }
        }

        public override ITargetData GetNearestEnemy()
        {
            // The dummy enemy data never takes an enemy, so the player has no nearest enemy.
            return _dummyEnemyData.Enemy;
        }
    }
}
