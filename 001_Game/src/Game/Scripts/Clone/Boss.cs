using Game.Scripts.Buildings;
using Game.Scripts.Buildings.Storages;
using Game.Scripts.Clone.AI;
using Game.Scripts.Clone.AI.Abilities;
using Game.Scripts.Clone.AI.Datas;
using Game.Scripts.Clone.AI.Effects;
using Game.Scripts.Core;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.UI.ResourceCounter;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Ability-driven enemy that grants crystals to a random active destination of its type when
    /// killed.
    /// </summary>
    public class Boss : Unit
    {
        [SerializeReference]
        private List<AbilityData> _abilityDatas;
        [SerializeField]
        private MoveAgent _moveAgent;
        [SerializeField]
        private Transform _spawnEffectPoint;
        [SerializeField]
        private Transform _resourceCounterPoint;
        [SerializeField]
        private bool _canDieDissolve;

        private AbilityUnitAI _unitAI;
        private BossAIData _data;
        private ResourceCounter _resourceCounter;

        public Transform SpawnEffectPoint => _spawnEffectPoint;
        public bool CanDieDissolve => _canDieDissolve;
        public BossAIData AIData => _data;

        public override UnitData Data => AIData;

        public void Init(CloneTargetType cloneTargetType, Armor armor, List<Weapon> weapons, TeleportDestinationType teleportDestinationType, double killReward)
        {
            // Created before the data so the death handler can always show the payout.
            _resourceCounter = new ResourceCounter(_resourceCounterPoint, GameLayerMask.ResourceCounter);

            _unitAI = new AbilityUnitAI(this, _moveAgent);
            _data = new BossAIData(cloneTargetType, armor, weapons, _abilityDatas, killReward,
                _unitAI, _moveAgent, teleportDestinationType);

            // Subscriptions follow data creation because Data returns the new data object.
            Data.OnDie += OnDie;
            Data.OnGetDamage += OnGetDamage;
        }


        /// <summary>
        /// Movement starts separately from Init so callers can finish setup first.
        /// </summary>
        public void PostInit()
        {
            _data.StartMove();
        }

        private void Update()
        {
            // The data's Tick supplies the time step for this frame, so AI runs on the same delta.
            float deltaTime = _data.Tick();
            _unitAI.Tick(deltaTime);
        }

        private void OnGetDamage(ITargetData from, float damage)
        {
            EffectSystem.Show(EffectType.UpgradeAttack, _spawnEffectPoint.position);
            UIGamePageInitializer.Instance.DamageUI.Show(_resourceCounterPoint.position, damage.ToString());
        }

        private void OnDie(ITargetData from)
        {
            // A null killer means removal without a kill, so no reward is paid.
            if (from != null)
            {
                Game.Scripts.Environment.TeleportDestination teleportDestination = EnvironmentManager.Instance.GetRandomActiveEnvironmentTeleportDestination((Data.TeleportDestinationType));
                if (teleportDestination != null && teleportDestination is Core.TeleportDestination teleportDestinationBuilding)
                {
                    // The reward is the killer's KillReward, not this boss's, and goes only to a
                    // destination that is a building with storage.
                    teleportDestinationBuilding.Storage.Add(ResourceType.Crystals, from.KillReward);
                    _resourceCounter.Show(teleportDestinationBuilding.Storage.Root.position, ResourceType.Crystals, from.KillReward);
                }
            }

            Destroy(gameObject);
        }

        /// <summary>
        /// Stop movement and drop targets before unsubscribing and clearing, so no callback runs on
        /// cleared data.
        /// </summary>
        protected override void Clear()
        {
            _moveAgent.StopMove();

            _unitAI.SetNewState(null);
            _data.SetEnemy(null);
            EnemyData.SetEnemy(null);
            _data.OnCloneTeleportDestinationTypeChanged -= EnemyData.OnCloneTeleportDestinationTypeChanged;
            Data.OnDie -= OnDie;
            _data.Clear();

            _data = null;
        }

        public override void AttackAnim()
        {
        }

        public override void EndAttackAnim()
        {
        }
    }
}
