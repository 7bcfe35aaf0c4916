/*
 * Routes the unit's attack-range trigger events to two target rules, enemy units first and mining
 * objects second, and stops at the first rule that accepts the collider. Both rules are created in
 * Start, so trigger callbacks rely on Start having run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone
{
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
            _attackUnitBeaconLogic = new AttackUnitBeaconLogic(_unit);
            _attackMiningObjectLogic = new AttackMiningObjectLogic(_unit);
        }

        private float GetRadius()
        {
            // Gives the radius only for a sphere collider; any other shape, or no collider, gives
            // 0.
            return _collider is SphereCollider colliderSphere ? colliderSphere.radius : 0;
        }

        private void OnTriggerEnter(Collider other)
        {
            Debug.Log($"AttackBeacon.OnTriggerEnter other = {other.gameObject.name}");

            // A collider taken as an enemy unit is never also tried as a mining object.
            if (_attackUnitBeaconLogic.TryAdd(other)) { return; }

            if (_attackMiningObjectLogic.TryAdd(other)) { return; }
        }

        private void OnTriggerExit(Collider other)
        {
            Debug.Log($"AttackBeacon.OnTriggerExit other = {other.gameObject.name}");

            if (_attackUnitBeaconLogic.TryRemove(other)) { return; }

            if (_attackMiningObjectLogic.TryRemove(other)) { return; }
        }
    }
}
