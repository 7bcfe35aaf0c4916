/*
 * Builds the player's side of a map scene in code, in two steps. RegisterPlayerAssets makes the
 * armors, weapons, enemy clone prefab and attack animation and keeps them in static fields.
 * BuildPlayer later reads those fields to fill the upgrade controller, assemble the player body,
 * give the camera its follow target and hand the rival leader's spawn data to the leader
 * controller. Registration must therefore run before building, and also before the units part's
 * registration, which adds a rotator to the enemy prefab made here. The units part appends its
 * sides' leaders to the leader list made in BuildPlayer, so BuildPlayer must run before the units
 * are built.
 */
using System.Collections.Generic;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using TestPlayerMovementPackage.Scripts.Player;
using TMPro;
using UnityEngine;
using UnityEngine.AI;

namespace Start
{
    /// <summary>
    /// The player: its body, the joystick, its gear, the camera that follows it, and a rival leader near it.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Metres per second the joystick moves the player at.</summary>
        public const float PlayerSpeed = 3;
        /// <summary>Where the rival leader stands, out of the player's reach until the player walks to it.</summary>
        public static readonly Vector3 EnemyPosition = new Vector3(0, 0, -4);
        /// <summary>
        /// Coins for killing a leader; the units part gives its sides' leaders the same reward.
        /// </summary>
        public const int EnemyKillReward = 10;
        /// <summary>
        /// Passed to the player as the gem price of a revive.
        /// </summary>
        public const int ReviveGemCost = 5;

        /// <summary>
        /// Filled by RegisterPlayerAssets and read by BuildPlayer and its helpers; they stay null
        /// if registration has not run.
        /// </summary>
        private static Armor _playerArmor, _enemyArmor;
        private static Weapon _playerWeapon, _enemyWeapon;
        private static Clone _enemyPrefab;
        private static RuntimeAnimatorController _playerAnimations;
        /// <summary>The sides' leaders, from which the units part adds its sides' own.</summary>
        private static List<SpawnCloneData> _leaderSpawnDatas;

        static partial void RegisterPlayerAssets(GeneralSettings settings)
        {
            // The player's armor holds 100 hp against the rival leader's 30, and the player's
            // sword hits for 10 against 5.
            _playerArmor = Armor("PlayerArmor", 100);
            _enemyArmor = Armor("EnemyArmor", 30);
            _playerWeapon = Weapon("Sword", 10);
            _enemyWeapon = Weapon("EnemySword", 5);
            _enemyPrefab = EnemyClone();

            // The attack clip: the hit lands a quarter second in, the clip ends at 0.6 s and plays again while the
            // player keeps attacking.
            var attack = new AnimationClip { name = "IsAttack", length = 0.6f };
            // Events name the method to call: the hit fires at 0.25 s and the end fires exactly at
            // the clip's 0.6 s length.
            attack.events = new[]
            {
                new AnimationEvent { functionName = "AttackAnim", time = 0.25f },
                new AnimationEvent { functionName = "EndAttackAnim", time = 0.6f },
            };
            // This controller goes to the player's animator and is also stored in the player's own
            // controller field below.
            _playerAnimations = new RuntimeAnimatorController { name = "Player", animationClips = new[] { attack } };
        }

        /// <summary>
        /// Makes an armor prefab, sets its private max hp and returns the armor.
        /// </summary>
        private static Armor Armor(string name, float maxHp) => Host.Set(Prefab<Armor>(name), "_maxHp", maxHp);

        /// <summary>A weapon that hits what is within 2.5 m with a bullet flying a tenth of a second.</summary>
        private static Weapon Weapon(string name, float damage)
        {
            // Each call makes a new prefab, so no two callers share a weapon object.
            var weapon = Prefab<Weapon>(name);
            Host.Set(weapon, "_damage", damage);
            Host.Set(weapon, "_weaponType", WeaponType.Attack);
            Host.Set(weapon, "_attackType", AttackType.InRange);
            // A 2.5 m reach over a 90 degree arc; callers may change the reach afterwards, as the
            // soldier sword does with 2.6 m.
            Host.Set(weapon, "_attackRadius", 2.5f);
            Host.Set(weapon, "_attackAngle", 90f);
            Host.Set(weapon, "_withBullet", true);
            Host.Set(weapon, "_bulletPrefab", Host.Prefab("Bullet"));
            // The shot point is placed at the world origin, which is the weapon's own spot only
            // while the weapon prefab sits there.
            Host.Set(weapon, "_shotPoint", Point("ShotPoint", weapon.transform, Vector3.zero));
            Host.Set(weapon, "_timeFlightBullet", 0.1f);
            // The spray effect is named after the weapon, so "Sword" gets "SwordSpray".
            Host.Set(weapon, "_sprayEffect", Prefab<ParticleSystem>($"{name}Spray"));
            return weapon;
        }

        /// <summary>A clone of the enemy layer, standing until its AI is given states, with its number under it.</summary>
        private static Clone EnemyClone()
        {
            var clone = Prefab<Clone>("EnemyClone");
            // Layer 3 is the layer that the vision cone's raycast mask in the units part selects,
            // so cones see these clones.
            clone.gameObject.layer = 3;
            var agent = clone.gameObject.AddComponent<NavMeshAgent>();
            var move = Host.Set(clone.gameObject.AddComponent<MoveAgent>(), "_agent", agent);
            Host.Set(clone, "_moveAgent", move);
            // An empty state list gives the AI nothing to do, so this clone stands where it
            // spawns.
            Host.Set(clone, "_states", new List<UnitAIState>());
            Host.Set(clone, "_collider", clone.gameObject.AddComponent<BoxCollider>());
            Host.Set(clone, "_armorParent", Point("ArmorParent", clone.transform, Vector3.zero));
            // The bar anchor is 2 m above the clone's origin.
            Host.Set(clone, "_healthBarPoint", Point("HealthBarPoint", clone.transform, new Vector3(0, 2, 0)));
            var nameText = Child<UnderCloneText>("NameText", clone.transform);
            Host.Set(nameText, "_text", nameText.gameObject.AddComponent<TextMeshPro>());
            Host.Set(clone, "_nameText", nameText);
            Host.Set(clone, "_circleGameObject", Point("Circle", clone.transform, Vector3.zero).gameObject);
            return clone;
        }

        static partial void BuildPlayer(MapScene map)
        {
            // The upgrade controller starts with the registered armor and sword as defaults and no
            // unlockable entries.
            var upgrades = Child<UpgradeController>("UpgradeController", map.Controllers);
            Host.Set(upgrades, "_armorData", new GeneralUnlockData<Armor> { Default = _playerArmor, Datas = new List<UnlockData<Armor>>() });
            Host.Set(upgrades, "_weaponData", new GeneralUnlockData<Weapon> { Default = _playerWeapon, Datas = new List<UnlockData<Weapon>>() });
            Child<BuffController>("BuffController", map.Controllers);

            var joystick = Child<Joystick>("Joystick", map.Gameplay);
            var player = BuildPlayerBody(map.Level, joystick);

            // Requires a CameraController already in the scene; FindObjectOfType returns null
            // otherwise, and the .gameObject access then throws.
            var camera = Object.FindObjectOfType<CameraController>().gameObject;
            // The camera's current world position becomes the follow offset, used only in Play
            // mode, at speed 5.
            Host.Set(camera.AddComponent<CameraFollow>(), "_datas", new List<CameraFollowData>
            {
                new CameraFollowData { GameMode = GameMode.Play, Target = player.transform, Speed = 5, Offset = camera.transform.position },
            });

            // The rival leader's spawn point sits 4 m back along z from the world origin, under
            // the level.
            var enemyPoint = new GameObject("EnemySpawnPoint").transform;
            enemyPoint.SetParent(map.Level);
            enemyPoint.position = EnemyPosition;
            // The new list is stored in _leaderSpawnDatas and passed to the controller in one
            // expression; BuildSides later appends one entry per enemy side to the stored list.
            Host.Set(Child<CloneLeaderController>("CloneLeaderController", map.Controllers), "_leaderSpawnDatas", _leaderSpawnDatas = new List<SpawnCloneData>
            {
                new ConstantSpawnCloneData
                {
                    // The leader uses the registered enemy prefab, armor and single weapon, and
                    // targets clones rather than the player.
                    Prefab = _enemyPrefab, CloneSide = CloneSide.Enemy, CloneTargetType = CloneTargetType.Clone, SpawnPoint = enemyPoint,
                    Armor = _enemyArmor, Weapons = new List<Weapon> { _enemyWeapon }, KillReward = EnemyKillReward, Level = 1,
                },
            });
        }

        /// <summary>The player at the level's centre, with its body, its parts and its points.</summary>
        private static Player BuildPlayerBody(Transform level, Joystick joystick)
        {
            // The rigidbody and collider are added to the same object that holds the Player
            // component.
            var player = Child<Player>("Player", level);
            var body = player.gameObject;
            var rigidbody = body.AddComponent<Rigidbody>();
            Host.Set(player, "_rigidbody", rigidbody);
            Host.Set(player, "_collider", body.AddComponent<BoxCollider>());
            var move = body.AddComponent<PlayerMove>();
            // Joystick movement runs at PlayerSpeed, 3 m/s.
            move.StartSpeed = PlayerSpeed;
            Host.Set(move, "joystick", joystick);
            Host.Set(player, "playerMove", move);
            // The floor controller is given y = -5 as its floor coordinate.
            Host.Set(player, "returnToFloorController", Host.Set(body.AddComponent<ReturnToFloorController>(), "FloorYCoord", -5f));
            // The attack hears the hits through the player, so it sits apart from the animator's object.
            Host.Set(player, "_playerAttack", Child<PlayerAttack>("PlayerAttack", player.transform));
            Host.Set(player, "_agent", body.AddComponent<NavMeshAgent>());
            var animator = body.AddComponent<Animator>();
            animator.runtimeAnimatorController = _playerAnimations;
            Host.Set(player, "_animator", animator);
            Host.Set(player, "_runtimeAnimatorController", _playerAnimations);
            // A second, empty controller named Robot, kept apart from the attack controller above.
            Host.Set(player, "_robotAnimatorController", new RuntimeAnimatorController { name = "Robot" });
            Host.Set(player, "_cloneTargetType", CloneTargetType.Player);
            // Regenerates 5 hp every second.
            Host.Set(player, "_regenData", new RegenData { RegenTime = 1, RegenCount = 5, IsAllTeleportDestinationType = true });
            Host.Set(player, "_reviveGemCost", ReviveGemCost);

            // The respawn point sits at the world origin under the level.
            Host.Set(player, "_respawnPoint", Point("RespawnPoint", level, Vector3.zero));
            Host.Set(player, "_armorParent", Point("ArmorParent", player.transform, Vector3.zero));
            Host.Set(player, "_healthBarPoint", Point("HealthBarPoint", player.transform, new Vector3(0, 2, 0)));
            Host.Set(player, "_centerPoint", Point("CenterPoint", player.transform, new Vector3(0, 1, 0)));
            Host.Set(player, "_showHealPoint", Point("ShowHealPoint", player.transform, new Vector3(0, 2, 0)));
            // The only entry in the player's drone points holder, up and back-left of the player.
            var dronePoint = Point("DronePoint", player.transform, new Vector3(-1, 2, -1));
            Host.Set(player, "_dronePoints", Host.Set(new PointsHolder(), "_points", new List<Transform> { dronePoint }));
            return player;
        }

        /// <summary>
        /// Parents first and sets the world position afterwards, so the vector is a world position.
        /// It equals the local offset only while the parent sits at the origin, unrotated and
        /// unscaled. For example, under an unrotated, unscaled parent at (0, 0, 9), a point given
        /// (0, 2, 0) ends with local offset (0, 2, -9).
        /// </summary>
        private static Transform Point(string name, Transform parent, Vector3 position)
        {
            var point = new GameObject(name).transform;
            point.SetParent(parent);
            point.position = position;
            return point;
        }
    }
}
