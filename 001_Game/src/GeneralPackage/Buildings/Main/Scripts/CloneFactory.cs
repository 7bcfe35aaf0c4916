using System;
using System.Collections.Generic;
using System.Reflection;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Controllers;
using Game.Scripts.Mining;
using Game.Scripts.Quests;
using Game.Scripts.Upgrades;
using TestPlayerMovementPackage.Scripts.Player;

using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI.ResourceCounter;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

using UnityEngine;
using Object = UnityEngine.Object;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Static entry point for spawning units, bosses, drones, health bars, buffs, quests and spawn
    /// data, so callers need no scene references of their own.
    /// </summary>
    public static class CloneFactory
    {
        /// <summary>
        /// The asset with the canvas prefabs of the bars, loaded from Resources by its type's name.
        /// </summary>
        private static GeneralPrefabSettings PrefabSettings => Resources.Load<GeneralPrefabSettings>(nameof(GeneralPrefabSettings));

        /// <summary>
        /// isLeader defaults to false, so callers that spawn ordinary units can leave it out.
        /// </summary>
        public static Clone CreateClone(SpawnCloneData data, CloneBuffAsset cloneBuffAsset, bool isLeader = false)
        {
            var clone = UnityEngine.Object.Instantiate(data.Prefab, data.SpawnPoint.position, data.SpawnPoint.rotation);
            clone.Init(data.CloneSide, data.CloneTargetType, data.GetArmor(), data.GetWeapons(), data.TeleportDestinationType,
                isLeader, data.GetKillReward(), data.GetLevel());

            // The spawn data's hit points, when it sets them, replace those of the armour.
            if (data.GetMaxHp() > 0)
            {
                clone.Data.Health.SetBaseMaxHp(data.GetMaxHp());
                clone.Data.Health.RespawnWithMaxHp();
            }

            // A clone buff speeds up the clones spawned while it is active.
            if (cloneBuffAsset != null)
            {
                clone.CloneBuffLogic.AddMoveSpeed(cloneBuffAsset.AddMoveSpeedPercent);
                clone.CloneBuffLogic.AddAttackSpeed(cloneBuffAsset.AddAttackSpeedPercent);
            }

            return clone;
        }
        
        /// <summary>
        /// The boss stands at its data's spawn position, or without one at one of the arena's boss
        /// points; its kill pays CoinsPerHp for each of its hit points, and its bar is the arena's.
        /// </summary>
        public static Boss CreateBoss(BossQuestData data,float currentHp)
        {
            List<Transform> points = Arena.Instance.BossSpawnPoints;
            Vector3 position = data.SpawnPosition != Vector3.zero || points.Count == 0
                ? data.SpawnPosition
                : points[UnityEngine.Random.Range(0, points.Count)].position;

            var boss = Object.Instantiate(data.Prefab, position, Quaternion.identity);
            boss.Init(CloneTargetType.Clone, data.Armor, data.Weapons, TeleportDestinationType.None,
                data.MaxHp * GeneralSettings.Instance.CoinsPerHp);
            boss.Data.Health.SetBaseMaxHp(data.MaxHp);
            boss.Data.Health.Respawn(currentHp);
            // The boss's name and the renderers that dissolve at its death sit on its body.
            boss.Data.CenterPoint = boss.transform;

            var healthBar = CreateBossHealthBar(Arena.Instance.BossHealthBarPoint, out _);
            boss.Data.Health.Init(new HealthBarHolder(healthBar, boss.Data.Health, boss.Data.Health, false, true));
            healthBar.OnValueUpdated(currentHp, data.MaxHp);

            if (data.SpawnEffect != null)
                Object.Instantiate(data.SpawnEffect).Play(boss.SpawnEffectPoint.position);

            boss.PostInit();
            return boss;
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
            return CreateBar<HealthBar>(PrefabSettings.HealthBarCanvasPrefab, null, followPoint, false, out canvas);
        }

        /// <summary>
        /// hideWithoutDamage is passed through so that a bar on an undamaged target can stay
        /// hidden.
        /// </summary>
        public static EnemyHealthBar CreateEnemyHealthBar(Transform followPoint, bool hideWithoutDamage,out GameObject canvas)
        {
            return CreateBar<EnemyHealthBar>(PrefabSettings.EnemyHealthBarCanvasPrefab, null, followPoint, hideWithoutDamage, out canvas);
        }
        
        public static EnemyHealthBar CreateDroneHealthBar(Transform followPoint, bool hideWithoutDamage,out GameObject canvas)
        {
            return CreateBar<EnemyHealthBar>(PrefabSettings.DroneHealthBarCanvasPrefab, null, followPoint, hideWithoutDamage, out canvas);
        }

        /// <summary>
        /// The boss's bar stays at the point it is made under.
        /// </summary>
        public static BossHealthBar CreateBossHealthBar(Transform spawnPoint,out GameObject canvas)
        {
            return CreateBar<BossHealthBar>(PrefabSettings.BossHealthBarCanvasPrefab, spawnPoint, null, false, out canvas);
        }

        /// <summary>
        /// A copy of the canvas prefab, under the parent if one is given, with its bar following the
        /// point in the world.
        /// </summary>
        private static T CreateBar<T>(GameObject canvasPrefab, Transform parent, Transform followPoint, bool hideWithoutDamage, out GameObject canvas)
            where T : HealthBar
        {
            canvas = Object.Instantiate(canvasPrefab, parent);
            var healthBar = canvas.GetComponentInChildren<T>();
            healthBar.Init(followPoint, hideWithoutDamage, true);
            return healthBar;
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
            return Armor != null ? Armor.MaxHp : 0;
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
            // The effect plays at its spawn point, so both must be set.
            bool isValid = Effect != null && SpawnPoint != null;

            if (isValid == false && withError)
                Debug.LogError("CustomEffectData needs an Effect and a SpawnPoint");

            return isValid;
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
        
        /// <summary>
        /// The target's bar shows its hit points; a hit by the player or the player's drone also
        /// shows a bar that hides without damage.
        /// </summary>
        public static void TryUpdateEnemyHealthBar(ITargetData to, bool isPlayer, bool isPlayerDrone)
        {
            HealthBarHolder healthBarHolder = to.Health.HealthBarHolder;

            if (healthBarHolder == null || healthBarHolder.HealthBar == null)
                return;

            if ((isPlayer || isPlayerDrone) && healthBarHolder.HealthBar is EnemyHealthBar enemyHealthBar)
                enemyHealthBar.OnDamage(to.Health.HasHp);

            healthBarHolder.UpdateEnemyHealthBar();
        }
        
        public static void TryShowHitEffect(CustomEffectData data)
        {
            if (data != null && data.Validate(false))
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
            if (isPlayer || isPlayerDrone)
                AnalyticsPackage.Scripts.ProxyAnalytics.SendPlayerKill();
        }

        /// <summary>
        /// A mined-out mining object is hidden at once.
        /// </summary>
        public static void ForceHideMiningObject(ITargetData to)
        {
            if (to is not MiningData)
                return;

            foreach (MiningObject miningObject in MiningObject.MiningObjects)
            {
                if (miningObject.Data == to)
                    miningObject.ForceHide();
            }
        }

        /// <summary>
        /// Argument order matters: fromSide is the attacker and toSide is the target, matching the
        /// Damage calls.
        /// </summary>
        public static void UpdateKillsAndDeaths(CloneSide fromSide, CloneSide toSide)
        {
            // The match keeps the tallies of the player's side and of the sides against it; a
            // blow from no unit is a kill by no side.
            MatchState matchState = SaveManager.GameState.MatchState;

            if (fromSide != CloneSide.None)
                (fromSide.IsPlayerSide() ? matchState.Player : matchState.Enemy).Kills++;

            (toSide.IsPlayerSide() ? matchState.Player : matchState.Enemy).Deaths++;
            // The player's side's deaths lose a map (ReachedDeathCountConditionData).
            MapManagerPackage.Scripts.Conditions.ConditionManager.UpdateCondition();

            NotifyOnKill(fromSide, toSide);
            NotifyOnDie(fromSide, toSide);
        }
        
        public static void NotifyOnKill(CloneSide from, CloneSide to)
        { 
            OnKill?.Invoke(from, to);
            GameEvents.KillDieCloneActions.OnKill?.Invoke(from, to);
        }
        
        public static void NotifyOnDie(CloneSide from, CloneSide to)
        { 
            OnDie?.Invoke(from, to);
            GameEvents.KillDieCloneActions.OnDie?.Invoke(from, to);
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

            // The player's own blows and its drones' show the bars they hit.
            bool isPlayer = from is PlayerData;
            bool isPlayerDrone = from is DroneAIData;
            DamageManager.TryUpdateEnemyHealthBar(to, isPlayer, isPlayerDrone);
            TryKill(wasKill, from, to, isPlayer, isPlayerDrone, isShowKillText);
        }

        /// <summary>
        /// wasKill is passed in by the caller rather than recomputed here.
        /// The death itself is counted and paid once by the dead unit (UnitData.RaiseDie, its kill
        /// reward); a kill adds its analytics, hides a mined-out object and shows the kill in the
        /// match feed.
        /// </summary>
        private void TryKill(bool wasKill, ITargetData from, ITargetData to, bool isPlayer, bool isPlayerDrone, bool isShowKillText)
        {
            if (wasKill == false)
                return;

            DamageManager.TrySendPlayerKillAnalytics(isPlayer, isPlayerDrone);
            DamageManager.ForceHideMiningObject(to);

            if (isShowKillText && to is UnitData dead)
            {
                CloneSide killSide = from is UnitData killer ? killer.CloneSide : CloneSide.None;
                TryShowKillText(killSide, dead.CloneSide, dead.CloneTargetType, isPlayer, dead.KillReward);
            }
        }
        
        /// <summary>
        /// The match feed shows the kill, with the reward when the killer's side is paid for it.
        /// </summary>
        private void TryShowKillText(CloneSide killSide, CloneSide dieSide, CloneTargetType toTargetType, bool isPlayer, GeneralPackage.Items.Scripts.GiveItemsRewardData killReward)
        {
            if (MatchInfoController.IsAwake == false)
                return;

            var giveItems = killSide == CloneSide.Player && killReward != null
                ? killReward.GiveItems
                : new List<GeneralPackage.Scripts.Inventory.ItemInstance>();
            MatchInfoController.Instance.ShowKillInfo(killSide, dieSide, toTargetType, giveItems, isPlayer);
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

        public TMPro.TextMeshProUGUI Text => _text;

        public void SetText(string text)
        {
            _text.text = text;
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
