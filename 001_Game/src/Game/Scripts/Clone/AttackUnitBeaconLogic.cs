using Game.Scripts.Clone.AI;
using Game.Scripts.Clone.AI.Datas;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Makes the unit take its nearest enemy when an enemy unit enters range, and drop it when one
    /// of its enemy's destination leaves.
    /// </summary>
    public class AttackUnitBeaconLogic
    {
        private Unit _unit;
        private bool _isActive;

        private UnitData CurrentData => _unit.Data;

        public AttackUnitBeaconLogic(Unit unit)
        {
            _unit = unit;
        }

        public bool TryAdd(Collider other)
        {
            if (CurrentData.IsDead) { return false; }

            bool isSuccess = other.TryGetComponent(out Unit enemyUnit);

            if (isSuccess == false) { return false; }

            // A unit at another destination is out of reach.
            if (enemyUnit.Data.TeleportDestinationType != CurrentData.TeleportDestinationType) { return false; }

            if (enemyUnit.Data.KillReward == null) { return false; }

            // A unit entering range makes this unit take its nearest enemy at the default
            // priority, the one priority there is.
            if (CurrentData.TrySetNewEnemy(TargetFilterableUnitPriority.Default) == false) { return false; }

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
