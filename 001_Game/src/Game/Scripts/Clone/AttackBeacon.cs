using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Trigger volume that hands entering colliders to unit targeting first and mining-object
    /// targeting second, so a unit in range always wins over a mineable object.
    /// </summary>
    public class AttackBeacon : MonoBehaviour
    {
        [SerializeField]
        private Unit _unit;
        [SerializeField]
        private Collider _collider;
        private AttackUnitBeaconLogic _attackUnitBeaconLogic;
        private AttackMiningObjectLogic _attackMiningObjectLogic;

        public Unit Unit => _unit;

        private void Start()
        {
            // The radius callback projects the unit position onto the floor area around this
            // collider.
            _attackUnitBeaconLogic = new AttackUnitBeaconLogic(_unit, f => CircleMath.PerpendicularToFloorArea(_collider.transform.position, _unit.transform.position, f));
            _attackMiningObjectLogic = new AttackMiningObjectLogic(_unit);
        }

        private float GetRadius()
        {
            return _collider is SphereCollider colliderSphere ? colliderSphere.radius : 0;
        }

        private void OnTriggerEnter(Collider other)
        {
            Logger.AddLog($"AttackBeacon.OnTriggerEnter other = {other.gameObject.name}");

            // Only one logic may claim a collider; the first that accepts it ends the handling.
            if (_attackUnitBeaconLogic.TryAdd(other)) { return; }

            if (_attackMiningObjectLogic.TryAdd(other)) { return; }
        }

        private void OnTriggerExit(Collider other)
        {
            Logger.AddLog($"AttackBeacon.OnTriggerExit other = {other.gameObject.name}");

            // Removal follows the same order as adding.
            if (_attackUnitBeaconLogic.TryRemove(other)) { return; }

            if (_attackMiningObjectLogic.TryRemove(other)) { return; }
        }
    }
}
