using Game.Scripts.Clone.AI;
using Game.Scripts.Clone.AI.Datas;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Offers a unit entering range to the target filter, using distance-based priority for clones
    /// and the unit's own priority otherwise.
    /// </summary>
    public class AttackUnitBeaconLogic
    {
        private Unit _unit;
        private bool _isActive;

        private UnitData CurrentData => _unit.Data;

        public bool TryAdd(Collider other)
        {
            if (CurrentData.IsActive == false) { return false; }

            bool isSuccess = other.TryGetComponent(out Unit enemyUnit);

            if (isSuccess == false) { return false; }

            if (_unit.IsEnemyTeleportDestinationTypeChanged(enemyUnit.Data.TeleportDestinationType)) { return false; }

            if (enemyUnit.Data.IsCanBeKillReward == false) { return false; }

            // Clones are ranked by distance from this unit; other target types carry their own
            // fixed priority.
            if (enemyUnit.CloneTargetType == CloneTargetType.Clone)
            {
                if (UnitTargetFilter.TrySetTarget(enemyUnit, UnitHelper.GetTargetFilterableUnitPriorityByDistance(_unit), _unit) == false) { return false; }
            }
            else
            {
                if (UnitTargetFilter.TrySetTarget(enemyUnit, enemyUnit.Data.TargetFilterableUnitPriority, _unit) == false) { return false; }
            }

            return true;
        }

        public bool TryRemove(Collider other)
        {
            bool isSuccess = other.TryGetComponent(out Unit enemyUnit);

            if (isSuccess == false) { return false; }

            // The match is by destination type, not identity, so another unit of the same type
            // leaving range also clears the current enemy.
            if (enemyUnit.Data.TeleportDestinationType != _unit.EnemyData.Enemy?.TeleportDestinationType) { return false; }

            _unit.EnemyData.SetEnemy(null);
            return true;
        }
    }
}
