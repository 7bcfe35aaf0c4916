using System.Collections.Generic;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Mining;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using MapManagerPackage.Scripts.Conditions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The buildings: each on its place east of the player's start, one of each kind, with its asset and views; the
    /// controllers they report to.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Where the first building's place is: places stand four metres apart, a row per kind.</summary>
        public static readonly Vector3 Site1Position = new Vector3(9, 0, 0);
        public const int Site1Cost = 50;
        public const int Site1Income = 2;
        /// <summary>The second place shows once the player holds these coins; the third is locked for good.</summary>
        public static readonly Vector3 Site2Position = new Vector3(9, 0, 4);
        public static readonly Vector3 Site3Position = new Vector3(9, 0, 8);
        public const int Site2ShowCoins = 150;
        /// <summary>Coins a place takes per second while the player stands on it.</summary>
        public const float PlaceSpendPerSecond = 50;

        /// <summary>The buff stations' row: each station stands on its place, and its buff is sold there too.</summary>
        public static readonly Vector3 BuffStationPosition = new Vector3(13, 0, 0);
        public static readonly Vector3 RobotStationPosition = new Vector3(13, 0, 4);
        public static readonly Vector3 CloneBuffStationPosition = new Vector3(13, 0, 12);
        public static readonly Vector3 DroneStationPosition = new Vector3(13, 0, 8);
        public static readonly Vector3 GunPosition = new Vector3(17, 0, 0);
        public static readonly Vector3 MinePosition = new Vector3(17, 0, 4);
        /// <summary>The one-time crystal, shown from the start, beside the mine.</summary>
        public static readonly Vector3 CrystalPosition = new Vector3(21, 0, -4);
        public const float RockMaxHp = 20;
        public const int RockReward = 10;
        public const long MineReloadTime = 5;
        public static readonly Vector3 RegenPosition = new Vector3(17, 0, 8);
        public static readonly Vector3 CapsulePosition = new Vector3(17, 0, 12);
        public static readonly Vector3 BarracksPosition = new Vector3(21, 0, 0);
        public static readonly Vector3 TriggerBarracksPosition = new Vector3(21, 0, 4);
        /// <summary>The barracks of the miners, which need no capsule, and the miners that may live at once.</summary>
        public static readonly Vector3 MinerBarracksPosition = new Vector3(21, 0, 12);
        public const int MaxMiners = 1;
        public const float MinerHp = 30;
        public const float PickaxeDamage = 5;
        /// <summary>The share of a blow that a mining object sends back to its miner, a fifth of a second later.</summary>
        public const float RockReflect = 0.5f;
        /// <summary>Health the regen building gives back each second.</summary>
        public const float BuildingRegen = 10;
        /// <summary>The player's clones that may live at once.</summary>
        public const int MaxPlayerClones = 2;
        public const float BarracksSpawnInterval = 2;
        public const float TriggerSpawnInterval = 3;
        public const int TriggerSpawnCost = 5;
        public static readonly Vector3 DoorsPosition = new Vector3(21, 0, 8);
        /// <summary>How far the door slides open, and in how long.</summary>
        public static readonly Vector3 DoorOpenOffset = new Vector3(0, 0, 2);
        public const float DoorMoveTime = 0.5f;
        public static readonly Vector3 TeleportPosition = new Vector3(25, 0, -6);
        /// <summary>Where the teleport takes the player: the second floor, a square six metres wide.</summary>
        public static readonly Vector3 SecondFloorPosition = new Vector3(25, 0, 20);
        public const float TeleportTime = 1;
        public const int StationCost = 20;
        public const int GunShotCost = 5;
        public const long GunReloadTime = 5;
        /// <summary>A shot takes this share of an enemy's max health per coin paid, in hundredths of a percent.</summary>
        public const float GunAttackPercent = 1000;
        public const int BuffCost = 10;
        /// <summary>Seconds a station waits after a sale before it sells again.</summary>
        public const float StationBuffTime = 5;
        public const float PowerBuffPercent = 50;
        public const float RobotMaxHp = 300;

        private static ItemAsset _coin;
        private static PlayerBuffAsset _powerBuff;
        private static RobotBuffAsset _robotBuff;
        private static CloneBuffAsset _cloneBuff;
        private static CustomEffect _effect;
        private static Clone _minerPrefab;
        private static Armor _minerArmor;
        private static Weapon _pickaxe;

        static partial void RegisterBuildingAssets(GeneralSettings settings)
        {
            _coin = settings.CoinAsset;
            settings.MaxPlayerCloneCount = MaxPlayerClones;
            settings.MaxMiningCloneCount = MaxMiners;
            _minerPrefab = Soldier("Miner", true);
            _minerArmor = Armor("MinerArmor", MinerHp);
            _pickaxe = Weapon("Pickaxe", PickaxeDamage);
            Host.Set(_pickaxe, "_weaponType", WeaponType.Mining);
            settings.PlayerTeleportTime = TeleportTime;
            _effect = Host.Set(Prefab<CustomEffect>("Effect"), "_lifetime", 1f);
            _powerBuff = Buff<PlayerBuffAsset>("power");
            _powerBuff.AddDamagePercent = _powerBuff.AddMaxHpPercent = PowerBuffPercent;
            _robotBuff = Buff<RobotBuffAsset>("robot");
            _robotBuff.Armor = Armor("RobotArmor", RobotMaxHp);
            _robotBuff.Weapons = new List<Weapon> { Weapon("RobotSword", 30) };
            _robotBuff.RegenData = new RegenData { RegenTime = 1, RegenCount = 10, IsAllTeleportDestinationType = true };
            _cloneBuff = Buff<CloneBuffAsset>("clones");
            _cloneBuff.AddMoveSpeedPercent = _cloneBuff.AddAttackSpeedPercent = 25;
            _cloneBuff.SpawnInterval = _cloneBuff.SpawnDuration = 1;
            // The drone station sells the units' part's drone buff, kept and priced as the other stations' buffs.
            _droneBuff.IsOnCloudState = true;
            _droneBuff.Duration = 3600;
            _droneBuff.Cost = _droneBuff.StartCost = Coins(BuffCost);
            _droneBuff.Icon = new Sprite();
        }

        /// <summary>A buff an hour long, kept in the saved game, sold for its cost from the start.</summary>
        private static T Buff<T>(string id) where T : BuffAsset
        {
            var buff = ScriptableObject.CreateInstance<T>();
            buff.name = buff.Id = buff.DisplayName = id;
            buff.IsOnCloudState = true;
            buff.Duration = 3600;
            buff.Cost = buff.StartCost = Coins(BuffCost);
            buff.Icon = new Sprite();
            return buff;
        }

        static partial void BuildBuildings(MapScene map)
        {
            var library = Resources.Load<BuffLibrary>(nameof(BuffLibrary)).List;
            foreach (var buff in new BuffAsset[] { _powerBuff, _robotBuff, _cloneBuff, _droneBuff })
                if (!library.Contains(buff))
                    library.Add(buff);

            BuildBuildingControllers(map);
            Building<EmptyBuilding, EmptyBuildingAsset>(map, "Site1", Site1Position, Site1Cost, asset =>
                asset.IncomePerSecondInstance = Coins(Site1Income));
            Building<EmptyBuilding, EmptyBuildingAsset>(map, "Site2", Site2Position, Site1Cost, asset =>
                asset.ShowPlaceConditions.Add(Host.Set(new Conditions.ReachedCoinCountConditionData(), "_count", (double)Site2ShowCoins)));
            Building<EmptyBuilding, EmptyBuildingAsset>(map, "Site3", Site3Position, Site1Cost, asset =>
                asset.LockPlaceConditions.Add(new Conditions.TestLockBuildingPlaceConditionData()));

            var station = Station<BuffBuilding, BuffBuildingAsset>(map, "BuffStation", BuffStationPosition, asset =>
                (asset.BuffAsset, asset.StartBuffTime) = (_powerBuff, StationBuffTime));
            Host.Set(station, "_view", StationView(Model(station), "BuffStation"));
            var robot = Station<RobotBuilding, RobotBuildingAsset>(map, "RobotStation", RobotStationPosition, asset =>
                (asset.BuffAsset, asset.StartBuffTime) = (_robotBuff, StationBuffTime));
            Host.Set(robot, "_view", StationView(Model(robot), "RobotStation"));
            var drone = Station<DroneBuilding, DroneBuildingAsset>(map, "DroneStation", DroneStationPosition, asset =>
                (asset.BuffAsset, asset.StartBuffTime) = (_droneBuff, StationBuffTime));
            Host.Set(drone, "_view", StationView(Model(drone), "DroneStation"));
            var clones = Station<CloneBuffBuilding, CloneBuffBuildingAsset>(map, "CloneBuffStation", CloneBuffStationPosition, asset =>
                (asset.BuffAsset, asset.StartBuffTime) = (_cloneBuff, StationBuffTime));
            var cloneView = Child<CloneBuffBuildingView>("CloneBuffStationView", Model(clones));
            Host.Set(cloneView, "_progressBarUI", Bar("CloneBuffStationBar", cloneView.transform));
            Host.Set(cloneView, "_costText", Text("CloneBuffStationCost", cloneView.transform));
            Host.Set(cloneView, "_timeText", Text("CloneBuffStationTime", cloneView.transform));
            Host.Set(clones, "_view", cloneView);

            BuildGun(map);
            BuildMine(map);

            var regen = Building<HealthRegenBuilding, HealthRegenBuildingAsset>(map, "Regen", RegenPosition, StationCost, asset =>
                asset.BaseRegenData = new RegenData { RegenTime = 1, RegenCount = BuildingRegen, IsAllTeleportDestinationType = true });
            Host.Set(regen, "_text", Text("RegenText", Model(regen)));

            Host.Set(BuildCloneBuildings(map), "_cloneBuffBuildings", new List<CloneBuffBuilding> { clones });
            BuildDoorsAndTeleport(map);
        }

        /// <summary>
        /// The doors, which slide open for the player once they stand; the teleport, which takes the player standing in
        /// it for its time up to the second floor; the floor, shown while the player is up there, and its edge, off which
        /// the player is back on the ground.
        /// </summary>
        private static void BuildDoorsAndTeleport(MapScene map)
        {
            var doors = Building<MoveDoorsBuilding, MoveDoorsBuildingAsset>(map, "Doors", DoorsPosition, StationCost, asset =>
                (asset.MoveTime, asset.MoveCurve) = (DoorMoveTime, AnimationCurve.Linear(0, 0, 1, 1)));
            var door = Child<TwoPointsMovement>("Door", doors.transform);
            door.transform.position = DoorsPosition;
            Host.Set(door, "_startPoint", Point("DoorClosed", doors.transform, DoorsPosition));
            Host.Set(door, "_endPoint", Point("DoorOpen", doors.transform, DoorsPosition + DoorOpenOffset));
            Host.Set(doors, "_doors", new List<TwoPointsMovement> { door });
            Host.Set(doors, "_playerChecker", Zone(Point("DoorsZone", doors.transform, DoorsPosition).gameObject));

            var player = Object.FindObjectOfType<Player>(true);
            Host.Set(player.gameObject.AddComponent<TeleportBeacon>(), "_unit", player);
            var teleport = Child<Teleport>("Teleport", map.Level);
            teleport.transform.position = TeleportPosition;
            Zone(teleport.gameObject);
            var teleportView = Child<CanvasGroup>("TeleportView", teleport.transform);
            Text("TeleportLabel", teleportView.transform).text = "Teleport";
            Host.Set(teleport, "_view", teleportView);
            Host.Set(teleport, "_showConditions", new List<ConditionData>());
            Host.Set(teleport, "_toPoint", Point("TeleportDestination", map.Level, SecondFloorPosition));
            Host.Set(teleport, "_teleportDestinationType", TeleportDestinationType.SecondFloor);
            Host.Set(teleport, "_progressBarUI", Bar("TeleportBar", teleportView.transform));

            var edge = Host.Set(Child<TeleportDestinationChanger>("SecondFloorEdge", map.Level), "_teleportDestinationType", TeleportDestinationType.SecondFloor);
            edge.transform.position = SecondFloorPosition;
            var edgeCollider = edge.gameObject.AddComponent<BoxCollider>();
            (edgeCollider.isTrigger, edgeCollider.size) = (true, new Vector3(6, 1, 6));
            var floor = Child<SecondFloorVisibility>("SecondFloor", map.Level);
            var floorView = Child<CanvasGroup>("SecondFloorView", floor.transform);
            Text("SecondFloorLabel", floorView.transform).text = "Second floor";
            Host.Set(floor, "_view", floorView);
            floorView.gameObject.SetActive(false);
        }

        /// <summary>
        /// The capsule that unlocks the player's clones; the barracks, which spawns them for free once the capsule is
        /// unlocked, up to their count; the trigger barracks, which spawns one for its cost each interval; and the
        /// controller the clone buff reaches them through.
        /// </summary>
        private static CloneBuffController BuildCloneBuildings(MapScene map)
        {
            var soldier = _soldierPrefab;

            var capsule = Building<CapsuleBuilding, CapsuleBuildingAsset>(map, "Capsule", CapsulePosition, StationCost);
            Host.Set(capsule, "_armorParent", Point("CapsuleArmorParent", Model(capsule), CapsulePosition));
            Host.Set(capsule, "_unlockEffectData", new CustomEffectData { Effect = _effect, SpawnPoint = capsule.transform });
            var capsuleView = Child<CapsuleBuildingView>("CapsuleView", Model(capsule));
            Host.Set(capsuleView, "_buffIconParent", Point("CapsuleBuffIcon", capsuleView.transform, CapsulePosition));
            Host.Set(capsuleView, "_buffIconPoint", Point("CapsuleBuffIconPoint", capsuleView.transform, CapsulePosition + Vector3.up));
            Host.Set(capsule, "_view", capsuleView);
            Host.Set(capsule, "_cloneTargetType", CloneTargetType.Clone);

            var barracks = Building<SpawnCloneBuilding, SpawnCloneBuildingAsset>(map, "Barracks", BarracksPosition, StationCost, asset =>
            {
                (asset.Prefab, asset.CloneSide, asset.CloneTargetType) = (soldier, CloneSide.Player, CloneTargetType.Clone);
                asset.SpawnInterval = asset.FirstSpawnInterval = BarracksSpawnInterval;
                asset.UnlockSpawnConditionData = new Conditions.ReachedCoinCountConditionData();
            });
            SpawnPlace(barracks, BarracksPosition);
            var miners = Building<SpawnCloneBuilding, SpawnCloneBuildingAsset>(map, "MinerBarracks", MinerBarracksPosition, StationCost, asset =>
            {
                (asset.Prefab, asset.CloneSide, asset.CloneTargetType) = (_minerPrefab, CloneSide.Player, CloneTargetType.MiningObject);
                asset.SpawnInterval = asset.FirstSpawnInterval = BarracksSpawnInterval;
                asset.UnlockSpawnConditionData = new Conditions.ReachedCoinCountConditionData();
            });
            SpawnPlace(miners, MinerBarracksPosition);

            var trigger = Building<SpawnCloneByTriggerBuilding, SpawnCloneByTriggerBuildingAsset>(map, "TriggerBarracks", TriggerBarracksPosition, StationCost, asset =>
            {
                (asset.Prefab, asset.CloneSide, asset.CloneTargetType) = (soldier, CloneSide.Player, CloneTargetType.Clone);
                asset.SpawnInterval = TriggerSpawnInterval;
                asset.SpawnCost = asset.StartSpawnCost = Coins(TriggerSpawnCost);
                asset.UnlockGeneralCostConditionData = new Conditions.ReachedCoinCountConditionData();
            });
            SpawnPlace(trigger, TriggerBarracksPosition);
            var view = Child<SpawnCloneByTriggerBuildingView>("TriggerBarracksView", Model(trigger));
            Host.Set(view, "_progressBarUI", Bar("TriggerBarracksBar", view.transform));
            Host.Set(view, "_costText", Text("TriggerBarracksCost", view.transform));
            Host.Set(view, "_defaultCostColor", Color.white);
            Host.Set(view, "_notEnoughCostColor", Color.red);
            Host.Set(trigger, "_view", view);
            Host.Set(trigger, "_playerChecker", Zone(Point("TriggerBarracksZone", trigger.transform, TriggerBarracksPosition).gameObject));
            Host.Set(trigger, "_adsPlayerChecker", Zone(Point("TriggerBarracksAdsZone", trigger.transform, TriggerBarracksPosition).gameObject));
            Host.Set(trigger, "_dummyAdsButton", Point("TriggerBarracksAdsButtonPoint", trigger.transform, TriggerBarracksPosition + Vector3.up));

            var controller = Child<CloneBuffController>("CloneBuffController", map.Controllers);
            Host.Set(controller, "_spawnCloneBuildings", new List<SpawnCloneBuilding> { barracks, miners });
            Host.Set(controller, "_spawnCloneByTriggerBuildings", new List<SpawnCloneByTriggerBuilding> { trigger });
            Host.Set(controller, "_capsuleBuildings", new List<CapsuleBuilding> { capsule });
            return controller;
        }

        /// <summary>Where a barracks' clones come out, four metres east of it (beyond the player's reach at the barracks), and its
        /// spawn effect.</summary>
        private static void SpawnPlace(Component barracks, Vector3 position)
        {
            Host.Set(barracks, "_spawnPoint", Point($"{barracks.name}SpawnPoint", barracks.transform, position + 4 * Vector3.right));
            Host.Set(barracks, "_spawnEffect", Child<ParticleSystem>($"{barracks.name}SpawnEffect", barracks.transform));
            Host.Set(barracks, "_spawnEffectSequence", Host.Set(Child<GunMorpherSequence>($"{barracks.name}Sequence", barracks.transform),
                "Datas", new List<GunMorpherSequence.GunMorpherData>()));
        }

        /// <summary>The mine with its rock, which gives its coins when broken and comes back after the reload; and a
        /// crystal that is there once.</summary>
        private static void BuildMine(MapScene map)
        {
            var mine = Building<MiningObjectBuilding, MiningObjectBuildingAsset>(map, "Mine", MinePosition, StationCost, asset =>
            {
                asset.ReloadTime = MineReloadTime;
                asset.BaseInfoIcon = new Sprite();
            });
            var view = Child<MiningObjectBuildingView>("MineView", Model(mine));
            Host.Set(view, "_progressBarUI", Bar("MineBar", view.transform));
            Host.Set(view, "_timeText", Text("MineTime", view.transform));
            Host.Set(mine, "_view", view);
            Host.Set(mine, "_miningObject", Rock("Rock", mine.transform, MinePosition + Vector3.forward * 1.5f));

            var crystal = Child<OneTimeMiningObject>("Crystal", map.Level);
            Host.Set(crystal, "_guid", new System.Guid("6d1f3c52-4a8e-4c1a-9d3b-2f7e5a0b8c11"));
            Host.Set(crystal, "_miningObject", Rock("CrystalRock", crystal.transform, CrystalPosition));
        }

        /// <summary>A mining object: its health, the coins it gives when broken and where they show.</summary>
        private static MiningObject Rock(string name, Transform parent, Vector3 position)
        {
            var rock = Child<MiningObject>(name, parent);
            rock.transform.position = position;
            Host.Set(rock, "_itemAsset", _coin);
            Host.Set(rock, "_maxHp", RockMaxHp);
            Host.Set(rock, "_dieResourceCount", (double)RockReward);
            Host.Set(rock, "_reflectDamageData", new ReflectDamageData { ReflectDamageMultiplier = RockReflect, Delay = 0.2f });
            Host.Set(rock, "_collider", rock.gameObject.AddComponent<BoxCollider>());
            Host.Set(rock, "_healthBarPoint", Point($"{name}HealthBarPoint", rock.transform, position + Vector3.up));
            Host.Set(rock, "_resourceCounterPoint", Point($"{name}CounterPoint", parent, position + 2 * Vector3.up));
            return rock;
        }

        /// <summary>The gun: once it stands, every reload it takes its shot cost and hits the enemy clones.</summary>
        private static void BuildGun(MapScene map)
        {
            var gun = Building<GunBuilding, GunBuildingAsset>(map, "Gun", GunPosition, StationCost, asset =>
            {
                asset.ShotCost = asset.StartShotCost = Coins(GunShotCost);
                asset.ReloadTime = GunReloadTime;
                asset.StartShotTime = asset.AoeEffectDelay = asset.ShotAfterEffectDelay = 0.2f;
                asset.AutoAttackPercent = GunAttackPercent;
            });
            var view = Child<GunBuildingView>("GunView", Model(gun));
            Host.Set(view, "_progressBarUI", Bar("GunBar", view.transform));
            Host.Set(view, "_timeText", Text("GunTime", view.transform));
            Host.Set(view, "_costText", Text("GunCost", view.transform));
            Host.Set(view, "_defaultCostColor", Color.white);
            Host.Set(view, "_notEnoughCostColor", Color.red);
            Host.Set(view, "_muzzleEffectData", new CustomEffectData { Effect = _effect });
            Host.Set(gun, "_gunBuildingView", view);
            Host.Set(gun, "_gunMorpherSequence", Host.Set(Child<GunMorpherSequence>("GunMorpher", gun.transform), "Datas", new List<GunMorpherSequence.GunMorpherData>()));
            Host.Set(gun, "_hideObjectsDuringShoot", new List<GameObject>());
            Host.Set(gun, "_playerChecker", Zone(Point("GunZone", gun.transform, GunPosition).gameObject));
            Host.Set(gun, "_adsPlayerChecker", Zone(Point("GunAdsZone", gun.transform, GunPosition).gameObject));
            Host.Set(gun, "_dummyAdsButton", Point("GunAdsButtonPoint", gun.transform, GunPosition + Vector3.up));
        }

        /// <summary>
        /// A building that sells its buff to the player standing on it, a second after it stands: where the player
        /// stands to buy and to be offered the ad, and the point the ad button follows.
        /// </summary>
        private static T Station<T, TAsset>(MapScene map, string name, Vector3 position, System.Action<TAsset> setAsset)
            where T : AbstractBuilding where TAsset : BuildingAsset
        {
            var station = Building<T, TAsset>(map, name, position, StationCost, setAsset);
            Host.Set(station, "_delayStartBuyBuffAfterBuilding", 1f);
            Host.Set(station, "_playerChecker", Zone(Point($"{name}Zone", station.transform, position).gameObject));
            Host.Set(station, "_adsPlayerChecker", Zone(Point($"{name}AdsZone", station.transform, position).gameObject));
            Host.Set(station, "_dummyAdsButton", Point($"{name}AdsButtonPoint", station.transform, position + Vector3.up));
            return station;
        }

        /// <summary>A station's view: the bar of the wait to its next sale and the buff's price.</summary>
        private static RobotBuildingView StationView(Transform station, string name)
        {
            var view = Child<RobotBuildingView>($"{name}View", station);
            Host.Set(view, "_progressBarUI", Bar($"{name}Bar", view.transform));
            Host.Set(view, "_costText", Text($"{name}Cost", view.transform));
            Host.Set(view, "_additionalBuffView", new List<GameObject>());
            Host.Set(view, "_defaultCostColor", Color.white);
            Host.Set(view, "_notEnoughCostColor", Color.red);
            return view;
        }

        /// <summary>The building's model, shown once it stands; its views go under it.</summary>
        private static Transform Model(Component building) => building.transform.Find($"{building.name}Model");

        private static ProgressBarUI Bar(string name, Transform parent)
        {
            var bar = Child<ProgressBarUI>(name, parent);
            Host.Set(bar, "_fillImage", bar.gameObject.AddComponent<Image>());
            return bar;
        }

        /// <summary>The passive income the buildings add to, and the ad offered on a place that is mostly paid.</summary>
        private static void BuildBuildingControllers(MapScene map)
        {
            var income = Child<PassiveIncomeController>("PassiveIncomeController", map.Controllers);
            Host.Set(income, "_passiveIncomeDatas", new List<PassiveIncomeData>
            {
                new PassiveIncomeData { ItemAsset = _coin, HideObjects = new List<GameObject>(), MaxTime = 60, TimeToCollect = 1 },
            });

            var ads = Child<AdsBuildingPlaceController>("AdsBuildingPlaceController", map.Controllers);
            Host.Set(ads, "_minLeftToBuildPercent", 0.1f);
            Host.Set(ads, "_maxLeftToBuildPercent", 0.9f);
            Host.Set(ads, "_dummyAdsButton", Point("PlaceAdsButtonPoint", ads.transform, Vector3.zero));
        }

        /// <summary>
        /// A building of its kind at the position, with its asset (id and display name the building's name, its cost
        /// in coins, no conditions, no income unless set), its place there and its stages: the building's model
        /// shows once it stands, and its place goes.
        /// </summary>
        private static T Building<T, TAsset>(MapScene map, string name, Vector3 position, int cost, System.Action<TAsset> setAsset = null)
            where T : AbstractBuilding where TAsset : BuildingAsset
        {
            var asset = ScriptableObject.CreateInstance<TAsset>();
            asset.name = asset.Id = asset.DisplayName = name;
            asset.Sprite = new Sprite();
            asset.Cost = Coins(cost);
            asset.ShowPlaceConditions = new List<ConditionData>();
            asset.LockPlaceConditions = new List<ConditionData>();
            asset.HideAllConditions = new List<ConditionData>();
            asset.IncomePerSecondInstance = Coins(0);
            setAsset?.Invoke(asset);

            var building = Child<T>(name, map.Level);
            Host.Set(building, "_asset", asset);
            Host.Set(building, "_placeBuildingEffect", Child<ParticleSystem>($"{name}Effect", building.transform));
            var place = Place(name, building.transform);
            Host.Set(building, "_buildingPlace", place);

            var model = Text($"{name}Model", building.transform);
            model.text = name;
            model.gameObject.SetActive(false);
            var stages = Child<BuildingStagesView>($"{name}Stages", building.transform);
            Host.Set(stages, "_buildingParts", new List<GameObject> { model.gameObject });
            Host.Set(stages, "_endActivateViews", new List<NeedActivateView>());
            Host.Set(stages, "_hideAfterBuildViews", new List<GameObject> { place.gameObject });
            Host.Set(stages, "_hideExternalViews", new List<GameObject>());
            Host.Set(building, "_stagesView", stages);
            building.transform.position = position;
            return building;
        }

        /// <summary>The place the player stands on to pay: its view (hidden until its show conditions hold) with the
        /// price and the bar, and the point its ad button follows.</summary>
        private static BuildingPlace Place(string name, Transform building)
        {
            var place = Child<BuildingPlace>($"{name}Place", building);
            Zone(place.gameObject);
            var view = Child<CanvasGroup>($"{name}PlaceView", place.transform);
            var placeView = view.gameObject.AddComponent<BuildingPlaceView>();
            Host.Set(placeView, "_progressBar", Bar($"{name}Progress", view.transform));
            Host.Set(placeView, "_icon", Child<Image>($"{name}Icon", view.transform));
            Host.Set(placeView, "_priceText", Text($"{name}Price", view.transform));
            view.gameObject.SetActive(false);

            Host.Set(place, "_view", view);
            Host.Set(place, "_spendResourcesPerSecond", PlaceSpendPerSecond);
            Host.Set(place, "_buildingPlaceView", placeView);
            Host.Set(place, "_playerChecker", place.GetComponent<PlayerChecker>());
            Host.Set(place, "_adsButtonDummy", Point($"{name}AdsButtonPoint", place.transform, Vector3.up));
            return place;
        }

        /// <summary>A square of ground that tells when the player steps on and off it.</summary>
        private static PlayerChecker Zone(GameObject on)
        {
            var collider = on.AddComponent<BoxCollider>();
            collider.isTrigger = true;
            collider.size = new Vector3(2, 1, 2);
            return on.AddComponent<PlayerChecker>();
        }

        private static ItemInstance Coins(double count) => new ItemInstance { ItemAsset = _coin, Count = count };
    }
}
