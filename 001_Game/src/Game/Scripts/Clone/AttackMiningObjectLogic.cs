/*
 * Makes a unit take a mining object as its enemy when one enters range, and drops that enemy when
 * one leaves. A mining object is taken only if the unit is alive and has no enemy yet, and the
 * object is alive, at the unit's destination and has a die resource item.
 */
using Game.Scripts.Clone.AI;
using Game.Scripts.Mining;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public class AttackMiningObjectLogic
    {
        private Unit _unit;
        private bool _isActive;

        private UnitData CurrentData => _unit.Data;

        public AttackMiningObjectLogic(Unit unit)
        {
            _unit = unit;
        }

        public bool TryAdd(Collider other)
        {
            if (CurrentData.IsDead) { return false; }

            bool isSuccess = other.TryGetComponent(out MiningObject miningObject);

            if (isSuccess == false) { return false; }

            // An object at another destination is out of reach.
            if (miningObject.Data.TeleportDestinationType != CurrentData.TeleportDestinationType) { return false; }

            if (miningObject.DieResourceItem == null) { return false; }

            // A current enemy is kept; a mining object never replaces it.
            if (_unit.EnemyData.HasEnemy()) { return false; }

            ITargetData data = miningObject.Data;

            if (data.IsDead) { return false; }

            _unit.EnemyData.SetEnemy(data);
            return true;
        }

        public bool TryRemove(Collider other)
        {
            bool isSuccess = other.TryGetComponent(out MiningObject miningObject);

            if (isSuccess == false) { return false; }

            // Matching is by destination alone, so any mining object leaving at the enemy's
            // destination clears the enemy. With no enemy the right side is null, the test fails
            // and false is returned.
            if (miningObject.Data.TeleportDestinationType != _unit.EnemyData.Enemy?.TeleportDestinationType) { return false; }

            _unit.EnemyData.SetEnemy(null);
            return true;
        }
    }
}
