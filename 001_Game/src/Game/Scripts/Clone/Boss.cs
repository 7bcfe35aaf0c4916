using Game.Scripts.Buildings;
using Game.Scripts.Clone.AI;
using Game.Scripts.Clone.AI.Abilities;
using Game.Scripts.Clone.AI.Datas;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.UI.ResourceCounter;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Ability-driven enemy whose kill reward goes to the side that kills it.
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
        /// <summary>
        /// How near an enemy must come for the boss to take it.
        /// </summary>
        [SerializeField]
        private float _detectRadius;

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
            _resourceCounter = CloneFactory.CreateResourceCounter(_resourceCounterPoint);

            // The agent knows its body before the data looks for enemies around it.
            _moveAgent.Init(_collider);
            _moveAgent.UpdatePriority();

            _unitAI = new AbilityUnitAI();
            _data = new BossAIData(cloneTargetType, armor, weapons, _abilityDatas, killReward,
                _unitAI, _moveAgent, teleportDestinationType);

            // Subscriptions follow data creation because Data returns the new data object.
            Data.OnDie += OnDie;
            Data.OnGetDamage += OnGetDamage;

            _data.DetectRadius = _detectRadius;
            InitTriggerAnimator();
        }


        /// <summary>
        /// Movement starts separately from Init so callers can finish setup first.
        /// </summary>
        public void PostInit()
        {
            _unitAI.PostInit();
        }

        private void Update()
        {
            _unitAI.DoUpdate(Time.deltaTime);
        }

        private void OnGetDamage(ITargetData from, float damage)
        {
            DamageManager.TryShowHitEffect(Data.HitEffectData);
        }

        private void OnDie(ITargetData from)
        {
            // A null killer means removal without a kill, so no reward is paid.
            if (from is UnitData killer)
            {
                // The boss's kill reward goes to the killer's side, and the counter over the boss
                // shows it while the boss lies there for its die time.
                DamageManager.TryGiveReward(killer.CloneSide, Data.KillReward);
                if (killer.CloneSide == CloneSide.Player)
                    _resourceCounter.Collect.Increase(Data.KillReward.GiveItems);
            }

            Destroy(gameObject, GeneralPackage.Scripts.Common.GeneralSettings.Instance.BossDieTime);
        }

        /// <summary>
        /// Stop movement and drop targets before unsubscribing and clearing, so no callback runs on
        /// cleared data.
        /// </summary>
        protected override void Clear()
        {
            _moveAgent.StopMove();

            _unitAI.Clear();
            _data.SetEnemy(null);
            EnemyData.SetEnemy(null);
            _data.OnTeleportDestinationTypeChanged -= EnemyData.OnCloneTeleportDestinationTypeChanged;
            Data.OnDie -= OnDie;
            _data.Clear();

            _data = null;
        }

        /// <summary>
        /// Animation events reach the ability that is listening, the one whose attack is playing.
        /// </summary>
        public override void AttackAnim()
        {
            _unitAI.OnAttackAnim?.Invoke();
        }

        public override void EndAttackAnim()
        {
            _unitAI.OnEndAttackAnim?.Invoke();
        }
    }
}
