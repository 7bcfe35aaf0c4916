using System;
using System.Collections.Generic;
using System.Reflection;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Quests;
using Game.Scripts.Upgrades;
using TestPlayerMovementPackage.Scripts.Player;

using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI.ResourceCounter;
using SaveManagerPackage.Scripts.SaveStates;

using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Static entry point for spawning units, bosses, drones, health bars, buffs, quests and spawn
    /// data, so callers need no scene references of their own.
    /// </summary>
    public static class CloneFactory
    {
        /// <summary>
        /// isLeader defaults to false, so callers that spawn ordinary units can leave it out.
        /// </summary>
        public static Clone CreateClone(SpawnCloneData data, CloneBuffAsset cloneBuffAsset, bool isLeader = false)
        {
            var clone = UnityEngine.Object.Instantiate(data.Prefab, data.SpawnPoint.position, data.SpawnPoint.rotation);
            clone.Init(data.CloneSide, data.CloneTargetType, data.GetArmor(), data.GetWeapons(), data.TeleportDestinationType,
                isLeader, data.GetKillReward(), data.GetLevel());

            // A clone buff speeds up the clones spawned while it is active.
            if (cloneBuffAsset != null)
            {
                clone.CloneBuffLogic.AddMoveSpeed(cloneBuffAsset.AddMoveSpeedPercent);
                clone.CloneBuffLogic.AddAttackSpeed(cloneBuffAsset.AddAttackSpeedPercent);
            }

            return clone;
        }
        
        public static Boss CreateBoss(BossQuestData data,float currentHp)
        {
            return null;
        }

        public static Drone CreateDrone(SpawnDroneData data, float currentHp)
        {
            return null;
        }

        /// <summary>
        /// The canvas comes back through the out parameter, so the caller can own it and destroy it
        /// along with the bar.
        /// </summary>
        public static HealthBar CreateHealthBar(Transform followPoint,out GameObject canvas)
        {
            canvas = null;
            return null;
        }

        /// <summary>
        /// hideWithoutDamage is passed through so that a bar on an undamaged target can stay
        /// hidden.
        /// </summary>
        public static EnemyHealthBar CreateEnemyHealthBar(Transform followPoint, bool hideWithoutDamage,out GameObject canvas)
        {
            canvas = null;
            return null;
        }
        
        public static EnemyHealthBar CreateDroneHealthBar(Transform followPoint, bool hideWithoutDamage,out GameObject canvas)
        {
            canvas = null;
            return null;
        }

        public static BossHealthBar CreateBossHealthBar(Transform spawnPoint,out GameObject canvas)
        {
            canvas = null;
            return null;
        }
        
        public static ResourceCounter CreateResourceCounter(Transform followPoint)
        {
            return new ResourceCounter(followPoint);
        }

        /// <summary>
        /// The generic constraint accepts any BuffAsset subtype and keeps the caller's static type;
        /// the BuffState supplies the saved progress.
        /// </summary>
        public static Buff CreateBuff<T>(T buffAsset,BuffState buffState) where T : BuffAsset
        {
            // Each asset class XBuffAsset has its buff class XBuff beside it, whose fields keep the
            // asset (as BuffAsset and as its own type) and the state.
            var buffType = typeof(Buff).Assembly.GetType(buffAsset.GetType().FullName.Replace("BuffAsset", "Buff"));
            var buff = (Buff)Activator.CreateInstance(buffType);
            for (var type = buffType; type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.FieldType.IsInstanceOfType(buffAsset))
                        field.SetValue(buff, buffAsset);
                    else if (field.FieldType == typeof(BuffState))
                        field.SetValue(buff, buffState);
            return buff;
        }

        public static Quest CreateQuest<T>(T questAsset,QuestState state) where T : QuestAsset => null;

        /// <summary>
        /// The player's clones cost nothing to spawn.
        /// </summary>
        public static PlayerSpawnCloneData CreatePlayerSpawnCloneData(Clone prefab, CloneSide side, CloneTargetType targetType, Transform spawnPoint, ParticleSystem spawnEffect, float defaultSpawnTime, float firstSpawnTime)
        {
            return new PlayerSpawnCloneData
            {
                Prefab = prefab, CloneSide = side, CloneTargetType = targetType, SpawnPoint = spawnPoint, SpawnEffect = spawnEffect,
                DefaultSpawnTime = defaultSpawnTime, FirstSpawnTime = firstSpawnTime,
                SpawnCost = new ItemInstance { ItemAsset = GeneralSettings.Instance.CoinAsset, Count = 0 },
            };
        }
        
        /// <summary>
        /// teleportDestinationType defaults to Base for callers that do not set a destination.
        /// </summary>
        public static ConstantSpawnCloneData CreateConstantSpawnCloneData(Clone prefab, CloneSide side, CloneTargetType targetType, Transform spawnPoint, ParticleSystem spawnEffect, Armor armor, List<Weapon> weapons, float defaultSpawnTime, float firstSpawnTime, double killReward, int level, TeleportDestinationType teleportDestinationType = TeleportDestinationType.Base)
        {
            return new ConstantSpawnCloneData
            {
                Prefab = prefab, CloneSide = side, CloneTargetType = targetType, SpawnPoint = spawnPoint, SpawnEffect = spawnEffect,
                Armor = armor, Weapons = weapons, DefaultSpawnTime = defaultSpawnTime, FirstSpawnTime = firstSpawnTime,
                KillReward = killReward, Level = level, TeleportDestinationType = teleportDestinationType,
            };
        }

        /// <summary>
        /// Armor and weapons come in as delegates instead of values, so they can be produced when
        /// asked for rather than fixed at creation.
        /// </summary>
        public static DynamicSpawnCloneData CreateDynamicSpawnCloneData(Clone prefab, CloneSide side, CloneTargetType targetType, Transform spawnPoint, ParticleSystem spawnEffect, Func<Armor> getArmorFunc, Func<List<Weapon>> getWeaponsFunc, float defaultSpawnTime, float firstSpawnTime, TeleportDestinationType teleportDestinationType = TeleportDestinationType.Base)
        {
            return new DynamicSpawnCloneData
            {
                Prefab = prefab, CloneSide = side, CloneTargetType = targetType, SpawnPoint = spawnPoint, SpawnEffect = spawnEffect,
                GetArmorFunc = getArmorFunc, GetWeaponsFunc = getWeaponsFunc, DefaultSpawnTime = defaultSpawnTime,
                FirstSpawnTime = firstSpawnTime, TeleportDestinationType = teleportDestinationType,
            };
        }
        
        public static EnemySpawnCloneData CreateEnemySpawnCloneData(EnemySpawnHolder enemySpawnHolder, CloneSide side)
        {
            return new EnemySpawnCloneData
            {
                EnemySpawnHolder = enemySpawnHolder,
                Prefab = enemySpawnHolder.Data.Prefab,
                CloneSide = side,
                CloneTargetType = enemySpawnHolder.Data.CloneTargetType,
                SpawnPoint = enemySpawnHolder.SpawnPoint,
                SpawnEffect = enemySpawnHolder.SpawnEffect,
            };
        }

        /// <summary>
        /// The weapon's attack type picks the logic: within its radius, or within its cone; a weapon
        /// that does not attack gets the logic that never does.
        /// </summary>
        public static AbstractAttackLogic CreatePlayerAttackLogic(Weapon weapon, IGetUnlocked getUnlocked, PlayerAttackData playerAttackData)
        {
            return weapon.AttackType switch
            {
                AttackType.InRange => new InRangePlayerAttackLogic(getUnlocked, playerAttackData),
                AttackType.Cone => new ConePlayerAttackLogic(getUnlocked, playerAttackData),
                _ => new DummyPlayerAttackLogic(),
            };
        }

        /// <summary>
        /// The cone rides on the unit; without a prefab there is none.
        /// </summary>
        public static GameObject CreateRobotConeGameObject(UnitData unitData, GameObject prefab)
        {
            if (prefab == null)
                return null;

            return UnityEngine.Object.Instantiate(prefab, unitData.PositionHolder.GetTransform);
        }
    }
    
    /// <summary>
    /// Spawn data whose armor, weapons, timings, reward and level are stored as plain fields on the
    /// object.
    /// </summary>
    public class ConstantSpawnCloneData : SpawnCloneData
    {
        public Armor Armor;
        public List<Weapon> Weapons;
        /// <summary>
        /// DefaultSpawnTime is the regular interval; FirstSpawnTime is kept separately so the first
        /// spawn can use its own delay.
        /// </summary>
        public float DefaultSpawnTime;
        public float FirstSpawnTime;
        public double KillReward;
        public int Level;

        public override Armor GetArmor()
        {
            return Armor;
        }

        public override List<Weapon> GetWeapons()
        {
            return Weapons;
        }

        public override float GetMaxHp()
        {
            return default;
        }

        public override float GetDefaultSpawnTime()
        {
            return default;
        }

        public override float GetFirstSpawnTime()
        {
            return default;
        }

        public override double GetKillReward()
        {
            return KillReward;
        }

        public override int GetLevel()
        {
            return Level;
        }
    }

    /// <summary>
    /// Serializable so an effect, its spawn point and its parent can be set up in the inspector.
    /// </summary>
    [Serializable]
    public class CustomEffectData
    {
        public CustomEffect Effect;
        public Transform SpawnPoint;
        public Transform Parent;
        /// <summary>
        /// Offset from the point the effect plays at, its scale, and the extra lifetime it lends.
        /// </summary>
        public Vector3 Offset;
        public Vector3 Scale = Vector3.one;
        public float Lifetime;

        /// <summary>
        /// Makes a new instance of Effect under Parent, switched on or off as asked, without
        /// playing it.
        /// </summary>
        public CustomEffect GetCustomEffect(bool isActive)
        {
            var effect = UnityEngine.Object.Instantiate(Effect, Parent);
            effect.gameObject.SetActive(isActive);
            return effect;
        }

        /// <summary>
        /// withError selects whether a failed check should be reported as an error.
        /// </summary>
        public bool Validate(bool withError)
        {
            return default;
        }
    }
    
    /// <summary>
    /// Central static entry for damage, health bar updates, rewards and kill and death bookkeeping.
    /// </summary>
    public static class DamageManager
    {
        /// <summary>
        /// These are public fields, not events, so assigning with '=' replaces every existing
        /// subscriber; add listeners with '+='. Both actions take the pair of sides in the order
        /// (from, to).
        /// </summary>
        public static Action<CloneSide, CloneSide> OnKill;
        public static Action<CloneSide, CloneSide> OnDie;
        
        /// <summary>
        /// Static state lives for the whole app domain, not just the current scene.
        /// </summary>
        private static DefaultDamageRule _damageRule;
        
        /// <summary>
        /// Overload without an explicit damage amount.
        /// </summary>
        public static void Damage(ITargetData from, ITargetData to, CustomEffectData effectData, bool isShowKillText)
        {
            Damage(from, to, from.Damage, effectData, isShowKillText);
        }
        
        public static void Damage(ITargetData from, ITargetData to, float damage, CustomEffectData effectData, bool isShowKillText)
        {
            _damageRule ??= new DefaultDamageRule();
            _damageRule.Damage(new DamageInfo
            {
                From = from,
                FromSide = from is UnitData unit ? unit.CloneSide : CloneSide.None,
                To = to,
                Damage = damage,
                EffectData = effectData,
                IsShowKillText = isShowKillText,
            });
        }
        
        public static void TryUpdateEnemyHealthBar(ITargetData to, bool isPlayer, bool isPlayerDrone)
        {
        }
        
        public static void TryShowHitEffect(CustomEffectData data)
        {
            if (data?.Effect != null)
                CustomEffect.Create(data, data.SpawnPoint.position, out _);
        }

        /// <summary>
        /// Only kills by the player's side pay out, into the inventory.
        /// </summary>
        public static void TryGiveReward(CloneSide killSide, Items.Scripts.GiveItemsRewardData killReward)
        {
            if (killSide != CloneSide.Player) { return; }

            foreach (var item in killReward.GiveItems)
            {
                GeneralPackage.Scripts.Inventory.InventoryManager.AddToItem(item);
            }
        }

        public static void TrySendPlayerKillAnalytics(bool isPlayer, bool isPlayerDrone)
        {
        }

        public static void ForceHideMiningObject(ITargetData to)
        {
        }

        /// <summary>
        /// Argument order matters: fromSide is the attacker and toSide is the target, matching the
        /// Damage calls.
        /// </summary>
        public static void UpdateKillsAndDeaths(CloneSide fromSide, CloneSide toSide)
        {
        }
        
        public static void NotifyOnKill(CloneSide from, CloneSide to)
        { 
        }
        
        public static void NotifyOnDie(CloneSide from, CloneSide to)
        { 
        }
    }
    
    public class DefaultDamageRule : DamageRule
    {
        public override void Damage(DamageInfo damageInfo)
        {
            Damage(damageInfo.From, damageInfo.To, damageInfo.Damage, damageInfo.EffectData, damageInfo.IsShowKillText);
        }

        /// <summary>
        /// A target already dead takes no more blows.
        /// </summary>
        private void Damage(ITargetData from, ITargetData to, float damage, CustomEffectData effectData, bool isShowKillText)
        {
            if (to.IsDead)
                return;

            to.Health.Damage(from, damage, out bool wasKill);
            DamageManager.TryShowHitEffect(effectData);
        }

        /// <summary>
        /// wasKill is passed in by the caller rather than recomputed here.
        /// </summary>
        private void TryKill(bool wasKill, ITargetData from, ITargetData to, bool isPlayer, bool isPlayerDrone, bool isShowKillText)
        {
        }
        
        private void TryShowKillText(CloneSide killSide, CloneSide dieSide, CloneTargetType toTargetType, bool isPlayer, GeneralPackage.Items.Scripts.GiveItemsRewardData killReward)
        {
        }
    }
    
    /// <summary>
    /// Drone building that also reports its own unlock state through IGetUnlocked.
    /// </summary>
    public class DroneBuilding : Building<DroneBuildingState>, IGetUnlocked
    {
        /// <summary>
        /// The delay after construction finishes before the buff purchase can start.
        /// </summary>
        [SerializeField] private float _delayStartBuyBuffAfterBuilding;
        [SerializeField] private RobotBuildingView _view;
        [SerializeField] private PlayerChecker _playerChecker;
        
        /// <summary>
        /// A separate checker for the ads zone, so it is tracked apart from the main player
        /// checker.
        /// </summary>
        [SerializeField]
        [Header("Ads")]
        private PlayerChecker _adsPlayerChecker;
        [SerializeField] private Transform _dummyAdsButton;
        
        private DroneBuildingAsset _droneBuildingAsset;

        private DroneBuildingAsset DroneBuildingAsset => _droneBuildingAsset;
        private BuyBuffLogic _buyBuffLogic;
        private ChangeCostLogic _changeCostLogic;
        private GeneralPackage.Scripts.Common.ToolTips.StartBaseInfoLogic _startBaseInfoLogic;
        
        private float _timeToStartBuyBuff;

        public bool GetIsUnlocked => State.IsPlaced;
        
        protected override void OnInit()
        {
            _droneBuildingAsset = (DroneBuildingAsset)Asset;

            // The buff's own prices: its start cost until its condition is met, then its cost.
            var buffAsset = DroneBuildingAsset.BuffAsset;
            _changeCostLogic = new ChangeCostLogic();
            _changeCostLogic.Init(buffAsset.UnlockGeneralCostConditionData, buffAsset.StartCost, buffAsset.Cost, _view);
            _startBaseInfoLogic = new GeneralPackage.Scripts.Common.ToolTips.StartBaseInfoLogic();
            _buyBuffLogic = new BuyBuffLogic();
            var startLogic = new WaitTimeLogic();
            _buyBuffLogic.Init(startLogic, buffAsset, DroneBuildingAsset.StartBuffTime, _playerChecker, this, CanStartBuyBuff,
                _changeCostLogic, _adsPlayerChecker, _dummyAdsButton, _startBaseInfoLogic, Asset.Sprite, Asset.Id);
            // The bar shows the countdown to the next buy.
            _view.Init(startLogic);
            _adsPlayerChecker.Init(null, OnPlayerEnter);
        }

        protected override void OnBuildingComplete()
        {
            base.OnBuildingComplete();
            _playerChecker.Init(null, OnPlayerEnter);
            _timeToStartBuyBuff = _delayStartBuyBuffAfterBuilding;
        }
        
        private void Update()
        {
            if (State.IsPlaced == false)
                return;

            _timeToStartBuyBuff = Mathf.Max(0, _timeToStartBuyBuff - Time.deltaTime);
            _buyBuffLogic.DoUpdate(Time.deltaTime);
            _view.UpdateView(_timeToStartBuyBuff <= 0 && BuffController.Instance.CanAddBuff(DroneBuildingAsset.BuffAsset),
                InventoryManager.HasEnough(_changeCostLogic.CurrentCost));
        }

        private bool CanStartBuyBuff()
        {
            return _playerChecker.HasPlayer() && _timeToStartBuyBuff <= 0 && BuffController.Instance.CanAddBuff(DroneBuildingAsset.BuffAsset);
        }

        private void OnPlayerEnter()
        {
            _changeCostLogic.Show();
        }

        protected override void Clear()
        {
            if (_playerChecker != null)
                _playerChecker.Clear();

            base.Clear();
        }
    }
    
    /// <summary>
    /// Can be created from the Game/Buildings menu in the editor.
    /// </summary>
    [CreateAssetMenu(fileName = "DroneBuildingAsset", menuName = "Game/Buildings/DroneBuildingAsset")]
    public class DroneBuildingAsset : BuildingAsset
    {
        public DroneBuffAsset BuffAsset;
        /// <summary>
        /// StartBuffTime is stored on the asset so it can be tuned without code changes.
        /// </summary>
        public float StartBuffTime;
    }
    
    [Serializable]
    public class DroneBuildingState : BuildingState
    {
    }
    
    /// <summary>
    /// Unlike ConstantSpawnCloneData, this has no kill reward or level fields.
    /// </summary>
    public class DynamicSpawnCloneData : SpawnCloneData
    {
        public Func<Armor> GetArmorFunc;
        public Func<List<Weapon>> GetWeaponsFunc;
        public float DefaultSpawnTime;
        public float FirstSpawnTime;

        /// <summary>
        /// Asked of the delegate at each spawn; without one the clone gets none.
        /// </summary>
        public override Armor GetArmor()
        {
            return GetArmorFunc?.Invoke();
        }

        public override List<Weapon> GetWeapons()
        {
            return GetWeaponsFunc?.Invoke();
        }

        public override float GetMaxHp()
        {
            return default;
        }

        public override float GetDefaultSpawnTime()
        {
            return DefaultSpawnTime;
        }

        public override float GetFirstSpawnTime()
        {
            return FirstSpawnTime;
        }

        public override double GetKillReward()
        {
            return default;
        }

        public override int GetLevel()
        {
            return default;
        }
    }
    
    /// <summary>
    /// A building with only a label, whose text is set from code through SetText.
    /// </summary>
    public class EmptyBuilding : Building<EmptyBuildingState>
    {
        [SerializeField] private TMPro.TextMeshProUGUI _text;
        public void SetText(string text)
        {
        }
    }
    
    [CreateAssetMenuAttribute(fileName = "EmptyBuildingAsset", menuName = "Game/Buildings/EmptyBuildingAsset")]
    public class EmptyBuildingAsset : BuildingAsset
    {
    }
    
    [Serializable]
    public class EmptyBuildingState : BuildingState
    {
    }
}
