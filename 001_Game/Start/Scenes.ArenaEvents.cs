using System.Collections.Generic;
using Game.Scripts.ArenaEvent;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Rewards;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The arena's events: mines laid at the player's start and beside it, a death zone that moves across the middle
    /// and an illness over the whole arena once the player holds gems. The buff HUD; the pick-ups west of the start
    /// (coins, and a short rage buff), collected by the player walking over them once the tutorial is over. The
    /// player's next sword and armour, unlocked at a coin count, with the smithy whose label shows them; the point
    /// where the passive income is collected.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Seconds of play between two events, and after a try that met a cannon shot.</summary>
        public const float ArenaEventCooldown = 8;
        public const float ArenaEventCannonCooldown = 20;

        /// <summary>The mines lie at the player's start and beside it; they go off when armed or when the player steps
        /// on them.</summary>
        public static readonly Vector3[] MinePoints = { Vector3.zero, new Vector3(3, 0, -3) };
        public const float MineDamage = 25;
        public const float MineRadius = 1.5f;
        public const float MineActivateTime = 2;
        public const float MinesDuration = 5;

        /// <summary>The death zone moves between its points across the middle, hitting what is near each interval.</summary>
        public static readonly Vector3[] DeathZonePoints = { new Vector3(-4, 0, 6), new Vector3(4, 0, 6) };
        public const float DeathZoneDamage = 15;
        public const int DeathZoneGems = 10;
        public const float IllnessDamage = 2;
        public const int IllnessGems = 1000;
        public const float ZoneEventsDuration = 10;

        /// <summary>The pick-ups west of the start: coins, and a rage buff for a few seconds.</summary>
        public static readonly Vector3 CoinPickUpPosition = new Vector3(-3, 0, 0);
        public static readonly Vector3 BuffPickUpPosition = new Vector3(-3, 0, 3);
        public const int PickUpCoins = 25;
        public const string RageBuffId = "rage";
        public const long RageBuffDuration = 10;
        public const float PickUpDelay = 0.5f;
        /// <summary>An aid kit heals the player to full; a gift gives its coins at once; the cannon fires on the enemy
        /// sides. Each lies as a pick-up west of the start.</summary>
        public static readonly Vector3 AidKitPickUpPosition = new Vector3(-6, 0, 0);
        public static readonly Vector3 GiftPickUpPosition = new Vector3(-6, 0, -3);
        public static readonly Vector3 CannonPickUpPosition = new Vector3(-3, 0, -3);
        public const string AidKitBuffId = "aid_kit";
        public const string GiftBuffId = "gift";
        public const int GiftCoins = 30;

        /// <summary>The player's gear moves on to the strong sword and the heavy armour once it holds these coins.</summary>
        public const int UpgradeCoins = 175;
        public const float StrongSwordDamage = 20;
        public const float HeavyArmorHp = 150;
        public static readonly Vector3 SmithyPosition = new Vector3(-9, 0, -3);

        /// <summary>Where the passive income is collected: beside the tutorial's target, which sends the player there.</summary>
        public static readonly Vector3 IncomePointPosition = new Vector3(5, 0, -3);
        public const float IncomeCollectMultiplier = 0.5f;

        private static Mine _minePrefab;
        private static GoToTarget _incomePoint;
        private static Weapon _strongSword;
        private static Armor _heavyArmor;
        private static PlayerBuffAsset _rageBuff;
        private static AidKitBuffAsset _aidKitBuff;
        private static GiveRewardBuffAsset _giftBuff;
        private static DeathZone _deathZonePrefab;
        private static IllnessZone _illnessZonePrefab;

        static partial void RegisterArenaEventAssets(GeneralSettings settings)
        {
            _minePrefab = Prefab<Mine>("Mine");
            _minePrefab.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            Host.Set(_minePrefab, "_activeCircle", Point("MineActiveCircle", _minePrefab.transform, Vector3.zero).gameObject);
            Host.Set(_minePrefab, "_deactivatedCircle", Point("MineCircle", _minePrefab.transform, Vector3.zero).gameObject);
            Host.Set(_minePrefab, "_damageEffectData", new CustomEffectData { Effect = _effect });
            Label("MineLabel", "Mine", _minePrefab.transform);

            _deathZonePrefab = Prefab<DeathZone>("DeathZone");
            _deathZonePrefab.transform.position = DeathZonePoints[0];
            Host.Set(_deathZonePrefab, "_customEffectData", new CustomEffectData { Effect = _effect });
            Host.Set(_deathZonePrefab, "_damageAnim", "");
            Label("DeathZoneLabel", "Death zone", _deathZonePrefab.transform);

            _illnessZonePrefab = Prefab<IllnessZone>("IllnessZone");
            Host.Set(_illnessZonePrefab, "_customEffectDatas", new List<CustomEffectData> { new CustomEffectData { Effect = _effect } });
            Label("IllnessLabel", "Illness", _illnessZonePrefab.transform);

            _rageBuff = ScriptableObject.CreateInstance<PlayerBuffAsset>();
            _rageBuff.name = _rageBuff.Id = _rageBuff.DisplayName = RageBuffId;
            _rageBuff.Duration = RageBuffDuration;
            _rageBuff.Icon = _rageBuff.BuffIcon = new Sprite();
            _rageBuff.AddDamagePercent = 50;
            _strongSword = Weapon("StrongSword", StrongSwordDamage);
            _heavyArmor = Armor("HeavyArmor", HeavyArmorHp);
            settings.ShowPassiveIncomeInterval = 3;

            var aidKit = _aidKitBuff = ScriptableObject.CreateInstance<AidKitBuffAsset>();
            aidKit.name = aidKit.Id = aidKit.DisplayName = AidKitBuffId;
            aidKit.Duration = 1;
            var gift = _giftBuff = ScriptableObject.CreateInstance<GiveRewardBuffAsset>();
            gift.name = gift.Id = gift.DisplayName = GiftBuffId;
            gift.RewardDatas = new List<RewardData> { RewardExtensions.CreateGiveItemsRewardData(Coins(GiftCoins)) };
            Resources.Load<BuffLibrary>(nameof(BuffLibrary)).List.AddRange(new BuffAsset[] { _rageBuff, aidKit, gift });
        }

        /// <summary>A text in the world over an object.</summary>
        private static void Label(string name, string text, Transform parent) =>
            Child<TextMeshPro>(name, parent).text = text;

        static partial void BuildArenaEvents(MapScene map)
        {
            BuildEvents(map);
            BuildBuffHud(map.Gameplay);
            BuildPickUps(map);
            BuildUpgrades(map);
            BuildIncomePoint(map);
        }

        /// <summary>The arena's event controller with its events.</summary>
        private static void BuildEvents(MapScene map)
        {
            var arena = map.Level.GetComponentInChildren<Arena>(true);
            var events = Child<ArenaEventController>("ArenaEventController", map.Controllers);
            Host.Set(arena, "_arenaEventController", events);
            Host.Set(arena, "_miningController", Child<MiningController>("MiningController", map.Controllers));
            Host.Set(events, "_useCooldawn", ArenaEventCooldown);
            Host.Set(events, "_useAfterCannonCooldawn", ArenaEventCannonCooldown);

            var minePoints = new List<Transform>();
            foreach (var point in MinePoints)
                minePoints.Add(Point("MinePoint", arena.transform, point));
            var deathZonePoints = new List<Transform>();
            foreach (var point in DeathZonePoints)
                deathZonePoints.Add(Point("DeathZonePoint", arena.transform, point));

            Host.Set(events, "_arenaEventDatas", new List<ArenaEventData>
            {
                new MinesEventData
                {
                    Weight = 1, Duration = MinesDuration, Points = minePoints, MinesCount = minePoints.Count, Prefab = _minePrefab,
                    MineData = new MineData { DamageInRadiusData = RadiusDamage(MineRadius, MineDamage), ActivateTime = MineActivateTime },
                },
                new DeathZoneEventData
                {
                    Weight = 1, Duration = ZoneEventsDuration, ActivateCondition = GemCount(DeathZoneGems),
                    DeathZones = new List<DeathZoneEventElementData>
                    {
                        new DeathZoneEventElementData
                        {
                            Prefab = _deathZonePrefab,
                            DeathZoneData = new DeathZoneData { DamageInRadiusData = RadiusDamage(2, DeathZoneDamage), DamageInterval = 1, DamageDelay = 1 },
                            MoveDeathZoneData = new MoveDeathZoneData { Points = deathZonePoints, CanMove = true, ChangeTargetTime = 1, Speed = 2 },
                        },
                    },
                },
                new IllnessZoneEventData
                {
                    Weight = 1, Duration = ZoneEventsDuration, ActivateCondition = GemCount(IllnessGems), Prefab = _illnessZonePrefab,
                    IllnessZoneData = new IllnessZoneData { Damage = IllnessDamage, DamageInterval = 2 },
                },
            });
        }

        /// <summary>The active buff's icon and the time it has left.</summary>
        private static void BuildBuffHud(Transform canvas)
        {
            var hud = Child<PlayerBuffUI>("BuffHud", canvas);
            Host.Set(hud, "_icon", Child<Image>("BuffIcon", hud.transform));
            Host.Set(hud, "_timeText", Text("BuffTime", hud.transform));
        }

        /// <summary>The player's collector and the pick-ups lying in the level: coins and each buff the arena gives.</summary>
        private static void BuildPickUps(MapScene map)
        {
            var player = map.Level.GetComponentInChildren<Player>(true);
            var collector = player.gameObject.AddComponent<PickUpCollector>();
            Host.Set(collector, "_pickUpPoint", Point("PickUpPoint", player.transform, new Vector3(0, 1, 0)));
            Host.Set(collector, "_resourceCounterPoint", Point("PickUpCounterPoint", player.transform, new Vector3(0, 3, 0)));
            Host.Set(collector, "_collectEffectData", new CustomEffectData { Effect = _effect });
            Host.Set(player, "_collector", collector);

            PickUp("CoinPickUp", map.Level, CoinPickUpPosition, $"+{PickUpCoins} coins",
                RewardExtensions.CreateGiveItemsRewardData(Coins(PickUpCoins)));
            foreach (var (name, position, label, buff) in new (string, Vector3, string, BuffAsset)[]
            {
                ("BuffPickUp", BuffPickUpPosition, "Rage", _rageBuff), ("AidKitPickUp", AidKitPickUpPosition, "Aid kit", _aidKitBuff),
                ("GiftPickUp", GiftPickUpPosition, "Gift", _giftBuff), ("CannonPickUp", CannonPickUpPosition, "Cannon", _shotCannonBuff),
            })
            {
                var reward = new GiveBuffRewardData();
                reward.InitBuff(buff);
                PickUp(name, map.Level, position, label, reward);
            }
        }

        /// <summary>A pick-up that gives its reward, once for good, to the player walking over it after its delay.</summary>
        private static AbstractPickUpItem PickUp(string name, Transform parent, Vector3 position, string label, RewardData reward)
        {
            var item = Child<AbstractPickUpItem>(name, parent);
            item.transform.position = position;
            var collider = item.gameObject.AddComponent<BoxCollider>();
            collider.isTrigger = true;
            var movement = item.gameObject.AddComponent<PickUpItemMovement>();
            Host.Set(movement, "_toCollectorTime", 0.3f);
            Host.Set(movement, "_rigidbody", item.gameObject.AddComponent<Rigidbody>());
            Host.Set(movement, "_collider", collider);
            Host.Set(item, "_pickUpItemMovement", movement);
            Host.Set(item, "_hideDuringMovementObjects", new List<GameObject>());
            Host.Set(item, "_data", new PickUpItemData { PickUpDelay = PickUpDelay, RewardData = reward, IsNeedSave = true, SaveId = name });
            Label($"{name}Label", label, item.transform);
            return item;
        }

        /// <summary>
        /// The player's gear, unlocked at a coin count (the miners' tracks hold their gear alone, the others none), and
        /// the smithy whose label shows the player's damage and the next sword's.
        /// </summary>
        private static void BuildUpgrades(MapScene map)
        {
            var upgrades = map.Controllers.GetComponentInChildren<UpgradeController>();
            Host.Set(upgrades, "_armorData", Unlocks(_playerArmor, _heavyArmor));
            Host.Set(upgrades, "_weaponData", Unlocks(_playerWeapon, _strongSword));
            Host.Set(upgrades, "_miningCloneArmorData", Unlocks(_minerArmor));
            Host.Set(upgrades, "_miningCloneWeaponData", Unlocks(_pickaxe));
            Host.Set(upgrades, "_bigCloneArmorData", Unlocks<Armor>(null));
            foreach (var track in new[] { "_miningWeaponData", "_bigCloneWeaponData" })
                Host.Set(upgrades, track, Unlocks<Weapon>(null));

            var smithy = Building<EmptyBuilding, EmptyBuildingAsset>(map, "Smithy", SmithyPosition, StationCost);
            Host.Set(smithy, "_text", Text("SmithyLabel", smithy.transform));
            var labels = Child<TextUpgradeBuildingsController>("TextUpgradeBuildingsController", map.Controllers);
            Host.Set(labels, "_weaponDatas", new List<TextUpgradeBuildingsData<Weapon>> { new TextUpgradeBuildingsData<Weapon> { EmptyBuilding = smithy, Object = _strongSword } });
            Host.Set(labels, "_armorDatas", new List<TextUpgradeBuildingsData<Armor>>());
            Host.Set(labels, "_weaponPostfix", " dmg");
            Host.Set(labels, "_armorPostfix", " hp");
        }

        /// <summary>A track of gear: the default, then each next one once the player holds the coins.</summary>
        private static GeneralUnlockData<T> Unlocks<T>(T first, params T[] next)
        {
            var track = new GeneralUnlockData<T> { Default = first, Datas = new List<UnlockData<T>>() };
            foreach (var gear in next)
                track.Datas.Add(new UnlockData<T> { UnlockConditionData = CoinCount(UpgradeCoins), New = gear });
            return track;
        }

        /// <summary>
        /// The passive income's point: the player stepping on it collects what the buildings earned, which its text
        /// shows; the tutorial points there.
        /// </summary>
        private static void BuildIncomePoint(MapScene map)
        {
            var point = _incomePoint = Child<GoToTarget>("IncomePoint", map.Level);
            point.transform.position = IncomePointPosition;
            var checker = Zone(point.gameObject);
            Host.Set(point, "_playerChecker", checker);
            Host.Set(point, "_tutorialArrowTarget", point.transform);
            var text = Text("IncomeText", point.transform);

            var income = map.Controllers.GetComponentInChildren<PassiveIncomeController>();
            Host.Set(income, "_passiveIncomeDatas", new List<PassiveIncomeData>
            {
                new PassiveIncomeData
                {
                    ItemAsset = _coin, PlayerChecker = checker, Text = text, HideObjects = new List<GameObject>(), MaxTime = 60,
                    CollectMultiplier = IncomeCollectMultiplier, TimeToCollect = 1, BaseInfoIcon = new Sprite(),
                },
            });
        }

        /// <summary>The tutorial's step that points at the income point, shows its trigger and ends once it is collected.</summary>
        private static Tutorial.GetPassiveIncomeTutorialStep IncomeTutorialStep(string name)
        {
            var step = TutorialStep(new Tutorial.GetPassiveIncomeTutorialStep(), name);
            Host.Set(step, "_goToTarget", _incomePoint);
            Host.Set(step, "_tutorialArrowType", TutorialPackage.Scripts.Arrow.TutorialArrowType.Any);
            Host.Set(step, "_tutorialArrowRange", TutorialPackage.Scripts.Arrow.TutorialArrowRange.Default);
            return Host.Set(step, "_itemAsset", _coin);
        }

        private static Conditions.ReachedCoinCountConditionData CoinCount(int coins) =>
            Host.Set(new Conditions.ReachedCoinCountConditionData(), "_count", (double)coins);

        private static DamageInRadiusData RadiusDamage(float radius, float damage) =>
            new DamageInRadiusData { Radius = radius, Damage = damage, DamageText = $"-{damage}" };

        private static Conditions.ReachedGemCountConditionData GemCount(int gems) =>
            Host.Set(new Conditions.ReachedGemCountConditionData(), "_count", (double)gems);
    }
}
