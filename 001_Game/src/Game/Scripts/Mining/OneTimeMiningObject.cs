using System;
using System.Collections.Generic;
using Game.Scripts.Clone.AI;
using Game.Scripts.Controllers;
using GeneralPackage;
using MapManagerPackage.Scripts.Conditions;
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

        /// <summary>
        /// The ids of the one-time objects already mined; none on a new save.
        /// </summary>
        private static HashSet<string> CompletedMiningObjects =>
            SaveManager.GameState.MiningObjectsState.CompletedMiningObjects ??= new HashSet<string>();

        private bool CanShowMiningObject
        {
            get
            {
                // Not mined yet, and its show condition holds.
                return !CompletedMiningObjects.Contains(_guid.ToString()) && _showConditionData.IsSafeReady();
            }
        }

        private void Awake()
        {
            _miningObject.Init();
            _miningObject.Data.OnDie += OnDie;
        }

        /// <summary>
        /// A mined object stays gone; the others show once their condition holds.
        /// </summary>
        public void Init()
        {
            if (CompletedMiningObjects.Contains(_guid.ToString()))
                return;

            _conditionSubscriber = new ConditionSubscriber(new List<ConditionData> { _showConditionData });
            _conditionSubscriber.AddAction(Respawn);
            _conditionSubscriber.Subscribe();
        }

        /// <summary>
        /// Shows the object once, with its full health.
        /// </summary>
        private void Respawn()
        {
            if (!CanShowMiningObject)
                return;

            _conditionSubscriber.Clear();
            _miningObject.StartRespawn(0, _miningObject.Data.Health.MaxHp);
        }

        /// <summary>
        /// Mined: its id is saved, so it does not come back.
        /// </summary>
        private void OnDie(ITargetData data)
        {
            CompletedMiningObjects.Add(_guid.ToString());
            SaveManager.Save();
        }

        private void Clear()
        {
            _conditionSubscriber?.Clear();

            if (_miningObject.Data != null)
                _miningObject.Data.OnDie -= OnDie;
        }

        private void OnDestroy()
        {
            Clear();
        }
    }
}
