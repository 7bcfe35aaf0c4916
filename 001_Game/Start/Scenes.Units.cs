/*
 * Sets up the units and combat of a map scene in two steps, like the other parts.
 * RegisterUnitAssets writes death times, the coin rate and the bar prefabs into the settings and
 * resources, adds a rotator to the player part's enemy prefab, and builds the soldier, big
 * soldier, boss, drone and cone prefabs, the boss quest and two buffs into static fields.
 * BuildUnits then places the pool and combat controllers, the arena with its patrol paths, the two
 * enemy sides with leaders and spawners, and the enemy brain, all from those fields. It depends on
 * the player part: its enemy prefab must exist at registration, and its leader list must exist
 * before the sides are built.
 */
using System.Collections.Generic;
using Conditions;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Clone.AI.Abilities;
using Game.Scripts.Clone.AI.States;
using Game.Scripts.Quests;
using Game.Scripts.UI;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Pool;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.UI;
using GeneralPackage.Scripts.UI.ResourceCounter;
using MapManagerPackage.Scripts.Conditions;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// Units and combat: the enemy sides with their leaders, spawners and patrol paths, the rival brains and their
    /// cannon, the boss cycle, the cap on the player's attackers and the bars over the units.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The side whose spawner the match's start unlocks, and the side that waits.</summary>
        public const CloneSide SpawnSide = CloneSide.Enemy1;
        /// <summary>
        /// Both sides get a spawner, a leader, a patrol path and a leader-respawn probability;
        /// SpawnSide is laid out at x = 12 and RivalSide at x = -12.
        /// </summary>
        public const CloneSide RivalSide = CloneSide.Enemy2;
        /// <summary>
        /// Hp that each spawned soldier is given through its spawn data.
        /// </summary>
        public const float SoldierHp = 40;
        public const float SoldierSpawnTime = 1.5f;
        /// <summary>
        /// The cap in each side's spawn holder.
        /// </summary>
        public const int MaxSoldierCount = 4;
        /// <summary>
        /// Used both as the boss's max hp and as its armor's max hp.
        /// </summary>
        public const float BossHp = 100;
        /// <summary>
        /// Written into the settings as CoinsPerHp.
        /// </summary>
        public const float CoinsPerBossHp = 0.5f;
        /// <summary>
        /// The cap given to the player enemy controller.
        /// </summary>
        public const int MaxPlayerAttackers = 2;
        /// <summary>Coins at which the rivals' cannon becomes ready.</summary>
        public const int CannonCoins = 300;
        /// <summary>
        /// The boss spawn point, in world coordinates, 18 m along z.
        /// </summary>
        public static readonly Vector3 BossPosition = new Vector3(0, 0, 18);

        /// <summary>
        /// Set by RegisterUnitAssets and read by the quest, sides and brains; one soldier prefab
        /// serves as the spawned soldier, the side leader and the respawned leader.
        /// </summary>
        private static Clone _soldierPrefab, _bigSoldierPrefab;
        private static Weapon _soldierSword;
        private static Armor _soldierArmor;
        private static Boss _bossPrefab;
        private static BossQuestAsset _bossQuest;
        private static ShotCannonBuffAsset _shotCannonBuff;
        private static DroneBuffAsset _droneBuff;
        private static GameObject _bossDieEffect;

        static partial void RegisterUnitAssets(GeneralSettings settings)
        {
            // One second for a unit's death and two for the boss's.
            Host.Set(settings, "DieTime", 1f);
            Host.Set(settings, "BossDieTime", 2f);
            Host.Set(settings, "CoinsPerHp", CoinsPerBossHp);
            // The bar prefabs are stored under the type's name, the same key that nameof gives for
            // lookups.
            Resources.Assets[nameof(GeneralPrefabSettings)] = BarPrefabs();

            // The player part's rival leader stands still; attackers stop short of it by its rotator's distance.
            Host.Set(_enemyPrefab.GetComponent<MoveAgent>(), "_transformRotator",
                Host.Set(_enemyPrefab.gameObject.AddComponent<TransformRotator>(), "_attackDistance", 0.6f));

            _soldierArmor = Armor("SoldierArmor", 60);
            _soldierSword = Weapon("SoldierSword", 8);
            // Overrides the 2.5 m reach that Weapon gives, so soldiers hit from 2.6 m.
            Host.Set(_soldierSword, "_attackRadius", 2.6f);
            // Both prefabs get the same states and agent; only the big one is then moved and
            // scaled.
            _soldierPrefab = Soldier("Soldier");
            _bigSoldierPrefab = Soldier("BigSoldier");
            // The rivals' big clones appear at their prefab's place, in the middle of the arena.
            _bigSoldierPrefab.transform.position = new Vector3(0, 0, 9);
            // 1.5 times the soldier's size on every axis; its child points move and scale with it.
            _bigSoldierPrefab.transform.localScale = Vector3.one * 1.5f;
            _bossPrefab = BossBody();
            // Only the effect's GameObject is kept; BuildUnits puts it in the pool entry typed
            // FXOnBossDie.
            _bossDieEffect = Prefab<ParticleSystem>("BossDieEffect").gameObject;
            // Built after _bossPrefab because the quest's boss data reads it; swapping the two
            // lines would leave that prefab null.
            _bossQuest = BossQuest();

            // The buff library must already load under its type name; both new buffs are appended
            // to its list.
            var buffs = Resources.Load<BuffLibrary>(nameof(BuffLibrary)).List;
            _shotCannonBuff = ScriptableObject.CreateInstance<ShotCannonBuffAsset>();
            // Name and Id take the same string through a chained assignment.
            _shotCannonBuff.name = _shotCannonBuff.Id = "ShotCannon";
            // The shot has no time of its own: the buff lasts as long as the shot.
            _shotCannonBuff.IsAlways = true;
            _droneBuff = DroneBuff();
            buffs.Add(_shotCannonBuff);
            buffs.Add(_droneBuff);

            // The vision cone prefab goes into the settings as the robot's cone.
            Host.Set(settings, "RobotConePrefab", Cone());
        }

        #region Unit assets

        /// <summary>The canvases of the bars: the player's, the clones' and drones' that show once hit, the boss's with
        /// its numbers.</summary>
        private static GeneralPrefabSettings BarPrefabs()
        {
            var prefabs = ScriptableObject.CreateInstance<GeneralPrefabSettings>();
            // The player's bar is a plain HealthBar; the clone and drone bars add a scaler, and
            // the boss bar adds a health text.
            Host.Set(prefabs, "HealthBarCanvasPrefab", Bar<HealthBar>("HealthBarCanvas").gameObject);
            Host.Set(prefabs, "EnemyHealthBarCanvasPrefab", EnemyBar("EnemyHealthBarCanvas").gameObject);
            Host.Set(prefabs, "DroneHealthBarCanvasPrefab", EnemyBar("DroneHealthBarCanvas").gameObject);
            var boss = Bar<BossHealthBar>("BossHealthBarCanvas");
            Host.Set(boss, "_text", Text("BossHealth", boss.transform));
            Host.Set(prefabs, "BossHealthBarCanvasPrefab", boss.gameObject);
            return prefabs;
        }

        private static T Bar<T>(string name) where T : HealthBar
        {
            var bar = Prefab<T>(name);
            // Each bar is a world-space canvas with a progress child whose fill is an Image, plus
            // a CanvasGroup on the bar.
            bar.gameObject.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            var progress = Child<ProgressBarUI>("Progress", bar.transform);
            Host.Set(progress, "_fillImage", progress.gameObject.AddComponent<Image>());
            Host.Set(bar, "_progressBar", progress);
            Host.Set(bar, "_canvasGroup", bar.gameObject.AddComponent<CanvasGroup>());
            return bar;
        }

        private static EnemyHealthBar EnemyBar(string name)
        {
            var bar = Bar<EnemyHealthBar>(name);
            // The scaler grows the bar from 1 to 1.2 times its size in 0.1 s along a straight-line
            // curve.
            var scaler = Child<ScaleUpObject>("Scaler", bar.transform);
            Host.Set(scaler, "_timeScaleUp", 0.1f);
            Host.Set(scaler, "_fromScaleUp", Vector3.one);
            Host.Set(scaler, "_toScaleUp", Vector3.one * 1.2f);
            Host.Set(scaler, "_animationCurve", AnimationCurve.Linear(0, 0, 1, 1));
            Host.Set(scaler, "_hideObjects", new List<GameObject>());
            Host.Set(scaler, "_scaleUpEffectData", new CustomEffectData());
            Host.Set(bar, "_uiScaler", scaler);
            return bar;
        }

        /// <summary>The attack clip (the hit a quarter second in, over at 0.6 s) and the death clip.</summary>
        private static RuntimeAnimatorController UnitAnimations(string name)
        {
            // The clip names come from UnitAIState's constants, so the states and the triggers
            // name the same clips.
            var attack = new AnimationClip { name = UnitAIState.AttackAnimName, length = 0.6f };
            attack.events = new[]
            {
                new AnimationEvent { functionName = "AttackAnim", time = 0.25f },
                new AnimationEvent { functionName = "EndAttackAnim", time = 0.6f },
            };
            // The death clip lasts 1 s and has no events, the same as the DieTime set in the
            // settings.
            var die = new AnimationClip { name = UnitAIState.DieAnimName, length = 1 };
            return new RuntimeAnimatorController { name = name, animationClips = new[] { attack, die } };
        }

        /// <summary>The unit's animator with the attack and death clips, set through its trigger holder.</summary>
        private static void Animate(Unit unit)
        {
            // Each unit gets its own controller, named after the unit.
            unit.gameObject.AddComponent<Animator>().runtimeAnimatorController = UnitAnimations(unit.name);
            unit.gameObject.AddComponent<TriggerAnimatorHolder>();
            // Trigger and state share a name for both attack and death.
            Host.Set(unit, "_triggerAnimationDatas", new List<TriggerAnimationData>
            {
                new TriggerAnimationData { TriggerName = UnitAIState.AttackAnimName, StateName = UnitAIState.AttackAnimName },
                new TriggerAnimationData { TriggerName = UnitAIState.DieAnimName, StateName = UnitAIState.DieAnimName },
            });
        }

        /// <summary>A walking unit's agent: its speed, and how short of it an attacker stops.</summary>
        private static MoveAgent Agent(Unit unit, float speed, float attackDistance)
        {
            // A speed of 0 gives a unit that never walks, which is how the boss is built.
            var agent = unit.gameObject.AddComponent<NavMeshAgent>();
            agent.speed = speed;
            // The rotator carries the attack distance: 0.6 m for soldiers, 1.5 m for the boss, 2 m
            // for the drone's own rotator.
            var rotator = Host.Set(unit.gameObject.AddComponent<TransformRotator>(), "_attackDistance", attackDistance);
            var move = Host.Set(unit.gameObject.AddComponent<MoveAgent>(), "_agent", agent);
            return Host.Set(move, "_transformRotator", rotator);
        }

        /// <summary>A clone that patrols its side's path, chases, attacks, frees itself, mines and dies (a miner looks
        /// for a mining object first); its number under it, its bar over it.</summary>
        private static Clone Soldier(string name, bool isMiner = false)
        {
            var clone = Prefab<Clone>(name);
            // Layer 3, the layer that the cone's raycast mask selects.
            clone.gameObject.layer = 3;
            Host.Set(clone, "_moveAgent", Agent(clone, 3, 0.6f));
            var states = new List<UnitAIState>
            {
                Host.Set(new PatrolAIState(), "_idleTime", 2f),
                Host.Set(new MoveToTargetAIState(), "_updatePositionTime", 0.5f),
                new AttackAIState(),
                new RunAIState(),
                Host.Set(new FreeAIState(), "_waitTime", 0.5f),
                new MoveToTeleportAIState(),
                new MineAIState(),
                new IdleAIState(),
                new DieAIState(),
            };
            // The mining search goes first for a miner. Otherwise index 6 puts it after
            // MoveToTeleportAIState and before MineAIState, giving Patrol, MoveToTarget, Attack,
            // Run, Free, MoveToTeleport, SearchMiningObject, Mine, Idle, Die. Both soldiers here
            // use the default, so neither is a miner.
            states.Insert(isMiner ? 0 : 6, Host.Set(new SearchMiningObjectAIState(), "_searchDelay", 1f));
            Host.Set(clone, "_states", states);
            // Detects within 7 m, against 4 m for the boss and the drone.
            Host.Set(clone, "_detectRadius", 7f);
            Host.Set(clone, "_collider", clone.gameObject.AddComponent<BoxCollider>());
            Host.Set(clone, "_armorParent", Point("ArmorParent", clone.transform, Vector3.zero));
            Host.Set(clone, "_healthBarPoint", Point("HealthBarPoint", clone.transform, new Vector3(0, 2, 0)));
            var nameText = Child<UnderCloneText>("NameText", clone.transform);
            Host.Set(nameText, "_text", nameText.gameObject.AddComponent<TextMeshPro>());
            Host.Set(clone, "_nameText", nameText);
            Host.Set(clone, "_circleGameObject", Point("Circle", clone.transform, Vector3.zero).gameObject);
            // The beacon is given the unit it belongs to.
            Host.Set(clone.gameObject.AddComponent<TeleportBeacon>(), "_unit", clone);
            Animate(clone);
            return clone;
        }

        /// <summary>A boss that stands where it appears and hits what comes within its reach.</summary>
        private static Boss BossBody()
        {
            var boss = Prefab<Boss>("Boss");
            boss.gameObject.layer = 3;
            // The shown name "Golem" matches the quest's boss data name.
            Host.Set(boss.gameObject.AddComponent<BossName>(), "_nameOfBoss", "Golem");
            Host.Set(boss, "_moveAgent", Agent(boss, 0, 1.5f));
            var collider = boss.gameObject.AddComponent<BoxCollider>();
            // A 2 m cube, twice the 1 m default size of the units' box colliders.
            collider.size = new Vector3(2, 2, 2);
            Host.Set(boss, "_collider", collider);
            // A single attack ability that uses the attack trigger, with a 1 s cooldown.
            Host.Set(boss, "_abilityDatas", new List<AbilityData> { new AttackAbilityData { TriggerName = UnitAIState.AttackAnimName, Cooldown = 1 } });
            Host.Set(boss, "_detectRadius", 4f);
            Host.Set(boss, "_spawnEffectPoint", Point("SpawnEffectPoint", boss.transform, Vector3.zero));
            Host.Set(boss, "_resourceCounterPoint", Point("ResourceCounterPoint", boss.transform, new Vector3(0, 3, 0)));
            // The resource counter and the bar both sit 3 m up, above the larger body.
            Host.Set(boss, "_healthBarPoint", Point("HealthBarPoint", boss.transform, new Vector3(0, 3, 0)));
            Animate(boss);
            return boss;
        }

        /// <summary>The first quest: its bosses and the enemy sides' spawners (the match part adds its mini-quests and
        /// the next quest).</summary>
        private static BossQuestAsset BossQuest()
        {
            var quest = ScriptableObject.CreateInstance<BossQuestAsset>();
            quest.name = quest.Id = "BossQuest";
            quest.BossQuestDatas = new List<BossQuestData>
            {
                new BossQuestData { Name = "Golem", MaxHp = BossHp, Prefab = _bossPrefab, Armor = Armor("BossArmor", BossHp), Weapons = new List<Weapon> { Weapon("BossFist", 15) } },
            };
            // One spawner data per enemy side, both with identical soldiers.
            quest.EnemySpawnerDatas = new List<EnemySpawnerData> { SpawnerData(SpawnSide), SpawnerData(RivalSide) };
            return quest;
        }

        /// <summary>Soldiers up to the max, the first two seconds after the match starts, then one each spawn time.</summary>
        private static EnemySpawnerData SpawnerData(CloneSide side) => new EnemySpawnerData
        {
            CloneSide = side,
            SpawnHolderDatas = new List<EnemySpawnHolderData>
            {
                new EnemySpawnHolderData
                {
                    // Both sides share the same soldier prefab and sword; each spawned soldier
                    // gets NewHp 40 and a kill armor reward of 5.
                    Prefab = _soldierPrefab, CloneTargetType = CloneTargetType.Clone, MaxCloneCount = MaxSoldierCount, FirstSpawnTime = 2,
                    SpawnDatas = new List<EnemySpawnData>
                    {
                        new EnemySpawnData { SpawnTime = SoldierSpawnTime, Weapon = _soldierSword, NewHp = SoldierHp, NewKillArmorReward = 5, Level = 1 },
                    },
                },
            },
        };

        /// <summary>A drone that hovers at the player's drone point and hits enemies near it.</summary>
        private static DroneBuffAsset DroneBuff()
        {
            var drone = Prefab<Drone>("Drone");
            var move = drone.gameObject.AddComponent<DroneMove>();
            Host.Set(move, "_moveSpeed", 6f);
            // The curve is 1 at both ends, so the distance multiplier stays 1 and speed stays 6
            // across the curve's range.
            Host.Set(move, "_speedBySqrDistanceMultiplier", AnimationCurve.Linear(0, 1, 1, 1));
            // The drone's rotator keeps an attack distance of 2 m.
            Host.Set(move, "_transformRotator", Host.Set(drone.gameObject.AddComponent<TransformRotator>(), "_attackDistance", 2f));
            Host.Set(drone, "_droneMove", move);
            Host.Set(drone, "_collider", drone.gameObject.AddComponent<BoxCollider>());
            // The drone attacks with the same trigger and cooldown as the boss.
            Host.Set(drone, "_abilityDatas", new List<AbilityData> { new AttackAbilityData { TriggerName = UnitAIState.AttackAnimName, Cooldown = 1 } });
            Host.Set(drone, "_detectRadius", 4f);
            Host.Set(drone, "_spawnEffectPoint", Point("SpawnEffectPoint", drone.transform, Vector3.zero));
            // The drone's bar sits 1 m up.
            Host.Set(drone, "_healthBarPoint", Point("HealthBarPoint", drone.transform, new Vector3(0, 1, 0)));
            Animate(drone);

            var asset = ScriptableObject.CreateInstance<DroneBuffAsset>();
            // Name, Id and DisplayName are all "Drone".
            asset.name = asset.Id = asset.DisplayName = "Drone";
            asset.Duration = 60;
            asset.Prefab = drone;
            // 50 hp of armor and a 25-damage gun, regenerating 1 hp per second, for a 60 s buff.
            asset.Armor = Armor("DroneArmor", 50);
            asset.Weapons = new List<Weapon> { Weapon("DroneGun", 25) };
            asset.RegenData = new RegenData { RegenTime = 1, RegenCount = 1, IsAllTeleportDestinationType = true };
            return asset;
        }

        /// <summary>A vision cone: eleven rays over 90 degrees, 5 m long, drawn as a fan.</summary>
        private static GameObject Cone()
        {
            var cone = Prefab<ConeVision>("Cone");
            Host.Set(cone, "visionDistance", 5f);
            Host.Set(cone, "fieldOfView", 90f);
            // 1 << 3 is 8, the mask bit of layer 3, which is the layer the clones and the boss are
            // put on.
            Host.Set(cone, "raycastMask", (LayerMask)(1 << 3));
            Host.Set(cone, "meshFilter", cone.gameObject.AddComponent<MeshFilter>());
            Host.Set(cone, "raycastCount", 11);
            Host.Set(cone, "meshHeight", 0.1f);
            return cone.gameObject;
        }

        #endregion

        static partial void BuildUnits(MapScene map)
        {
            // The pool's entry type is its own; the scene file would list it the same way.
            var bossDieEntry = System.Activator.CreateInstance(typeof(PoolController).GetNestedType("TypedPrefab", System.Reflection.BindingFlags.NonPublic));
            Host.Set(bossDieEntry, "Type", PoolObjectTyping.FXOnBossDie);
            Host.Set(bossDieEntry, "Prefab", _bossDieEffect);
            // The pool gets this one entry.
            Host.Set(Child<PoolController>("PoolController", map.Controllers), "_typedPrefabs", new[] { bossDieEntry });
            Host.Set(Child<PlayerEnemyController>("PlayerEnemyController", map.Controllers), "_maxAttackEnemyCount", MaxPlayerAttackers);
            Child<CannonShotController>("CannonShotController", map.Controllers);
            Child<BossController>("BossController", map.Controllers);
            // BuildSides appends to the player part's leader list and needs a
            // StartBaseInfoController already under the controllers, so BuildPlayer and that
            // controller must come first.
            BuildArena(map);
            BuildSides(map);
            BuildBrains(map);
        }

        /// <summary>The arena: the boss's point and bar, and each enemy side's patrol path from its corner to the
        /// player.</summary>
        private static void BuildArena(MapScene map)
        {
            var arena = Child<Arena>("Arena", map.Level);
            // The boss point is under the arena, at BossPosition in world space.
            Host.Set(arena, "_bossSpawnPoints", new List<Transform> { Point("BossPoint", arena.transform, BossPosition) });
            Host.Set(arena, "_bossHealthBarPoint", Point("BossHealthBarPoint", map.Gameplay, Vector3.zero));
            // The boss patrol path is empty, and the boss agent's speed is 0 as well.
            Host.Set(arena, "_bossPatrolPathData", new PatrolPathData { PatrolPoints = new List<Transform>() });
            Host.Set(arena, "_clonePatrolPathData", new AllPatrolPathData
            {
                Datas = new List<SidePatrolPathData>
                {
                    PatrolPath(SpawnSide, arena.transform, new Vector3(7, 0, 7), new Vector3(1, 0, 1)),
                    PatrolPath(RivalSide, arena.transform, new Vector3(-7, 0, 7), new Vector3(-1, 0, 1)),
                    // The player's clones cross the arena between the enemy sides' corners.
                    PatrolPath(CloneSide.Player, arena.transform, new Vector3(7, 0, 7), new Vector3(-7, 0, 7)),
                },
            });
        }

        private static SidePatrolPathData PatrolPath(CloneSide side, Transform parent, params Vector3[] points)
        {
            // One path per side, with its points in the given order; all of a side's points share
            // one name, such as "Enemy1PatrolPoint".
            var path = new PatrolPathData { PatrolPoints = new List<Transform>() };
            foreach (var point in points)
                path.PatrolPoints.Add(Point($"{side}PatrolPoint", parent, point));
            return Host.Set(new SidePatrolPathData { Side = side }, "_patrolPathDatas", new List<PatrolPathData> { path });
        }

        /// <summary>Each enemy side: its leader, its spawner and what the match's start shows of it (only the first is
        /// shown, with the player on the left).</summary>
        private static void BuildSides(MapScene map)
        {
            var sides = new List<EnemySideData>();
            // Along z each side has its big spawn at 8, its leader at 10, its spawn at 12 and its
            // base at 14, all at the side's x.
            foreach (var (side, x) in new[] { (SpawnSide, 12f), (RivalSide, -12f) })
            {
                var leaderPoint = Point($"{side}LeaderPoint", map.Level, new Vector3(x, 0, 10));
                // Appends to the list that BuildPlayer created; if BuildPlayer had not run, the
                // list would be null and this line would throw.
                _leaderSpawnDatas.Add(new ConstantSpawnCloneData
                {
                    Prefab = _soldierPrefab, CloneSide = side, CloneTargetType = CloneTargetType.Clone, SpawnPoint = leaderPoint,
                    Armor = _soldierArmor, Weapons = new List<Weapon> { _soldierSword }, KillReward = EnemyKillReward, Level = 1,
                });

                var spawner = Child<EnemySpawner>($"{side}Spawner", map.Level);
                Host.Set(spawner, "_cloneSide", side);
                // The spawn points are children of the spawner but placed in world coordinates.
                Host.Set(spawner, "_cloneSpawnPoint", Point($"{side}SpawnPoint", spawner.transform, new Vector3(x, 0, 12)));
                Host.Set(spawner, "_bigCloneSpawnPoint", Point($"{side}BigSpawnPoint", spawner.transform, new Vector3(x, 0, 8)));

                var animator = Child<EnemySideAnimator>($"{side}Animator", map.Gameplay);
                Host.Set(animator, "_radialImage", animator.gameObject.AddComponent<Image>());
                Host.Set(animator, "_showDuration", 0.5f);
                var nameText = Text($"{side}Name", map.Gameplay);
                // The name text shows the enum name, such as "Enemy1".
                nameText.text = side.ToString();
                // The name, icon and base all start hidden.
                nameText.gameObject.SetActive(false);
                var icon = Child<Image>($"{side}Icon", map.Gameplay);
                icon.gameObject.SetActive(false);
                var sideBase = Point($"{side}Base", map.Level, new Vector3(x, 0, 14)).gameObject;
                sideBase.SetActive(false);
                sides.Add(new EnemySideData { EnemySpawner = spawner, Base = sideBase, NameText = nameText, CloneSideIcon = icon, Animator = animator });
            }

            // Finds the first active StartBaseInfoController under the controllers; if there is
            // none, startInfo is null.
            var startInfo = map.Controllers.GetComponentInChildren<StartBaseInfoController>();
            Host.Set(startInfo, "_enemySideDatas", sides);
            Host.Set(startInfo, "_isPlayerLeft", true);
        }

        /// <summary>The rival brains: a big clone now and then, the cannon once the player is rich, and leaders brought
        /// back to sides without one.</summary>
        private static void BuildBrains(MapScene map)
        {
            var brains = Child<EnemyBrainController>("EnemyBrainController", map.Controllers);
            // 6 s between the brain's ability uses, with an empty list of activation conditions.
            Host.Set(brains, "_cooldawnUseAbility", 6f);
            Host.Set(brains, "_activateConditions", new List<ConditionData>());
            // Leader respawns are tried every 3 s with the soldier prefab, at probability 100 for
            // each of the two enemy sides and for CloneSide.Enemy, the side of the player part's
            // leader.
            Host.Set(brains, "_spawnCloneLeadersData", Host.Set(new SpawnCloneLeadersData
            {
                CooldawnTrySpawn = 3, Prefab = _soldierPrefab, SpawnEffect = Prefab<ParticleSystem>("LeaderSpawnEffect"),
            }, "_probabilities", new List<CloneSideProbability>
            {
                new CloneSideProbability { CloneSide = SpawnSide, Probability = 100 },
                new CloneSideProbability { CloneSide = RivalSide, Probability = 100 },
                new CloneSideProbability { CloneSide = CloneSide.Enemy, Probability = 100 },
            }));
            Host.Set(brains, "_abilityDatas", new List<EnemyAbilityData>
            {
                new BigCloneEnemyAbilityData
                {
                    // The big clone ability has weight 1, no conditions and the soldier sword.
                    Weight = 1, ActiveConditions = new List<ConditionData>(), Prefab = _bigSoldierPrefab,
                    Weapons = new List<Weapon> { _soldierSword }, SpawnEffect = Prefab<ParticleSystem>("BigCloneSpawnEffect"),
                },
                new CannonEnemyAbilityData
                {
                    Weight = 1000, ActiveConditions = new List<ConditionData> { Host.Set(new ReachedCoinCountConditionData(), "_count", (double)CannonCoins) },
                },
            });
        }
    }
}
