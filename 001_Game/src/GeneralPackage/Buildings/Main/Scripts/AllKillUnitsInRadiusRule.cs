using System.Collections.Generic;
using System.Linq;
using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class AllKillUnitsInRadiusRule : DamageRule
    {
        private Transform _center;
        private LayerMask _layerMask;
        private float _radius;

        public AllKillUnitsInRadiusRule(Transform center, LayerMask layerMask, float radius)
        {
            _center = center;
            _layerMask = layerMask;
            _radius = radius;
        }

        public override void Damage(DamageInfo damageInfo)
        {
            // Kills use the rule's radius around the info's centre and spare the info's except
            // side.
            KillAllUnitsInRadius(damageInfo.From, damageInfo.ExceptSide, damageInfo.CenterPoint, _radius);
        }

        /// <summary>
        /// The alive units on the mask's layers whose colliders reach within the radius of the
        /// centre, read at the moment of the call.
        /// </summary>
        public List<Unit> GetUnitsInRadius()
        {
            return Physics.OverlapSphere(_center.position, _radius, _layerMask)
                .Select(collider => collider.GetComponentInParent<Unit>())
                .Where(unit => unit != null && unit.Data != null && unit.Data.IsDead == false)
                .Distinct()
                .ToList();
        }

        private void KillAllUnitsInRadius(ITargetData from, CloneSide except, Vector3 center, float radius)
            {
            foreach (var unit in GetAliveUnits().Where(unit => unit.Data.CloneSide != except))
                {
                // Uses a squared distance, so units at exactly the radius survive.
                var kill = (unit.transform.position - center).sqrMagnitude < radius * radius;

                    if (kill == false)
                    {
                        continue;
                    }

                // A kill is a blow of all the unit's remaining health.
                unit.Data.Health.Damage(from, unit.Data.Health.CurrentHp, out _);
                }
            }
        }
    }
