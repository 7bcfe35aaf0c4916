using UnityEngine;
using UnityEngine.Serialization;

namespace Game.Scripts.Clone.AI
{
    public class PlayerData : UnitData
    {
        private readonly DummyEnemyData _dummyEnemyData;
        
        public override AbstractEnemyData EnemyData
        {
            get { return default; }
        }

        public override ITargetData GetNearestEnemy()
        {
            // The field is readonly, so this always returns the same dummy enemy instance.
            return _dummyEnemyData;
        }
    }
}
