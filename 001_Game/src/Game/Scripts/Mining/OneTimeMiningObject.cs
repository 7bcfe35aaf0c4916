using System;
using Game.Scripts.Clone.AI;
using Game.Scripts.Controllers;
using UnityEngine;

namespace Game.Scripts.Mining
{
    public class OneTimeMiningObject : MonoBehaviour, IPostInit
    {
        /// <summary>
        /// Per-object id; duplicates across scene objects would make two objects share one
        /// identity.
        /// </summary>
        [SerializeField] private Guid         _guid;
        [SerializeField] private MiningObject _miningObject;
        /// <summary>
        /// SerializeReference lets Unity store a derived ConditionData subclass here instead of
        /// truncating it to the base type.
        /// </summary>
        [SerializeReference] private MapManagerPackage.Scripts.Conditions.ConditionData _showConditionData;

        private MapManagerPackage.Scripts.Conditions.ConditionSubscriber _conditionSubscriber;

        private bool CanShowMiningObject
        {
            get
            {
                // Always false, so any show check built on this property never passes.
                return false;
            }
        }

        private void Awake()
        {
        }

        public void Init()
        {
        }

        private void Respawn()
        {
        }

        private void OnDie(ITargetData data)
        {
            
        }

        private void Clear()
        {
            
        }

        private void OnDestroy()
        {
            
        }
    }
}
