/*
 * Checks unit behaviour on a fresh game. It covers spawning, chasing, death and removal, enemy
 * choice, and the PlayerEnemyController cap on how many units attack the player. It also covers
 * damage and kill rewards, reflected damage from mining objects, spawner limits, returning
 * leaders, cannon shots, bosses, drones and vision meshes. Count counts regex matches in the
 * screen text, and Leader finds a side's live leader clone. Time moves through device waits,
 * Host.Step for one frame or Host.Run for seconds, and each test ends on an empty Host.Errors.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Game.Scripts.Buffs;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UnitsTests
    {
        /// <summary>
        /// Count works on a regex pattern, so parentheses in unit names such as Soldier(Clone) must
        /// be escaped.
        /// </summary>
        private static int Count(string screen, string pattern) => Regex.Matches(screen, pattern).Count;

        /// <summary>
        /// First throws if the side has no live leader, so callers rely on one standing.
        /// </summary>
        private static Clone Leader(CloneSide side) =>
            CloneManager.GetClones().First(clone => clone.AIData.IsLeader && clone.Data.CloneSide == side && !clone.Data.IsDead);

        [Fact]
        public void ASpawnedCloneLeavesItsPlaceChasesAndAttacksThenDiesAndIsGone()
        {
            var device = Launch.NewGame();
            // A new game starts with a SpawnSide soldier at full 60 health at (12, 0, 10).
            Assert.Contains($"unit Soldier(Clone) {Scenes.SpawnSide} 60/60 at (12.0, 0.0, 10.0)", device.Execute("look"));

            // After six seconds that soldier has left its place, and an enemy unit is attacking
            // the player.
            device.Execute("wait 6");
            var screen = device.Execute("look");
            Assert.DoesNotContain($"{Scenes.SpawnSide} 60/60 at (12.0, 0.0, 10.0)", screen);
            Assert.Matches(@"unit \S+ Enemy\d 60/60 .* attacking Player", screen);

            // A blow that kills: the clone lies there for the die time, then it is gone.
            var leader = Leader(Scenes.RivalSide);
            // 100 damage against 60 health shows -40/60, so the displayed health is not clamped at
            // zero while the body lies there.
            DamageManager.Damage(Object.FindObjectOfType<Player>().Data, leader.Data, 100, null, true);
            device.Execute("wait 0.5");
            Assert.Matches($@"unit Soldier\(Clone\) {Scenes.RivalSide} -40/60", device.Execute("look"));
            device.Execute("wait 1");
            Assert.DoesNotContain($"{Scenes.RivalSide} -40/60", device.Execute("look"));
            // This uses Unity's == null overload, which is true once the object is destroyed, so
            // the clone is gone and not just hidden.
            Assert.True(leader == null);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheNearestLiveEnemyIsChosenOnOtherSidesOnlyAndThePlayerOnlyUnderTheCap()
        {
            Launch.NewGame();
            var leader = Leader(Scenes.SpawnSide).AIData;
            var rival = Leader(Scenes.RivalSide);
            var player = Object.FindObjectOfType<Player>();
            // With bosses hidden and units placed by hand, distance alone decides; the rival
            // stands 2 m from the leader at (20, 0, 20).
            Object.FindObjectsOfType<Boss>().ToList().ForEach(boss => boss.gameObject.SetActive(false));
            leader.PositionHolder.GetTransform.position = new Vector3(20, 0, 20);
            rival.transform.position = new Vector3(22, 0, 20);

            // A rival side nearer than the player is taken, but not a unit of its own side.
            Assert.Same(rival.Data, leader.GetNearestEnemy());
            // A same-side clone at 1 m is nearer, yet it must be skipped.
            CloneLeaderController.TryInstantiate(Scenes.SpawnSide, new Vector3(21, 0, 20));
            Assert.Same(rival.Data, leader.GetNearestEnemy());

            // A dying rival is passed over for the next nearest, the player here (its side's new leader stands
            // where it fell).
            rival.Data.Health.Damage(null, 1000, out _);
            // With the rival dead, the player moved to 1.5 m becomes the nearest valid enemy.
            player.transform.position = new Vector3(20, 0, 18.5f);
            Assert.Same(player.Data, leader.GetNearestEnemy());

            // With the cap full of other attackers the player is passed over too.
            PlayerEnemyController.Instance.TryRemove(leader);
            foreach (var other in CloneManager.GetClones().Where(clone => clone.Data != leader && clone != rival).Take(Scenes.MaxPlayerAttackers))
                Assert.True(PlayerEnemyController.Instance.TryAdd(other.Data, false));
            Assert.NotSame(player.Data, leader.GetNearestEnemy());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void HitsLowerTheBarsAndAKillIsCountedAndPaidOnce()
        {
            var device = Launch.NewGame();
            var player = Object.FindObjectOfType<Player>().Data;
            var enemy = CloneManager.GetClones().First(clone => clone.Data.CloneSide == CloneSide.Enemy).Data;
            // The bar is read before the kill because it must be destroyed once the enemy dies.
            var bar = enemy.Health.HealthBarHolder.HealthBar;
            Assert.NotNull(bar);

            DamageManager.Damage(player, enemy, 12, null, true);
            // 12 damage on 30 health leaves 18, so the fill is 18/30 = 0.6, checked to three
            // decimals.
            Assert.Equal(18f / 30, bar.GetComponentInChildren<UnityEngine.UI.Image>().fillAmount, 3);
            // The kill, then a blow on the dead and its death raised again (as an attacker finding it dead does):
            // neither counts nor pays again.
            DamageManager.Damage(player, enemy, 20, null, true);
            DamageManager.Damage(player, enemy, 20, null, true);
            enemy.RaiseDie(player);
            // The short wait lets the rewards and the screen update before reading.
            device.Execute("wait 0.1");

            var screen = device.Execute("look");
            Assert.Contains($"text Coins: {Scenes.StartCoins + Scenes.EnemyKillReward}", screen);
            Assert.Contains("text PlayerScoreboardKills: 1", screen);
            Assert.Contains("text EnemyScoreboardDeaths: 1", screen);
            Assert.True(bar == null);
            Assert.Equal(1, SaveManager.GameState.MatchState.Player.Kills);
            // One live enemy leader must still stand after the kill.
            Assert.Single(CloneManager.GetClones(), clone => clone.AIData.IsLeader && clone.Data.CloneSide == CloneSide.Enemy && !clone.Data.IsDead);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AMiningObjectSendsBackItsShareOfABlowAfterItsDelay()
        {
            Launch.NewGame();
            var attacker = Leader(Scenes.SpawnSide).Data;
            var crystal = GameObject.Find("CrystalRock").GetComponent<Game.Scripts.Mining.MiningObject>();

            // The rock loses the 10 at once, but the attacker's loss waits for the delay, so it is
            // still at 60 until Host.Run(0.3f).
            DamageManager.Damage(attacker, crystal.Data, 10, null, false);
            Assert.Equal(Scenes.RockMaxHp - 10, crystal.Data.Health.CurrentHp);
            Assert.Equal(60, attacker.Health.CurrentHp);
            Host.Run(0.3f);
            // After the delay the attacker loses 10 * RockReflect; a share of 0.5, for example,
            // would leave 55.
            Assert.Equal(60 - 10 * Scenes.RockReflect, attacker.Health.CurrentHp);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheMatchStartUnlocksOneSpawnerWhoseClonesComeOnTheirTimerUpToTheMax()
        {
            var device = Launch.NewGame();
            // The rival brains' big clones count against the side's max too; they stay out of this.
            Object.FindObjectOfType<EnemyBrainController>().enabled = false;
            var soldier = $@"unit Soldier\(Clone\) {Scenes.SpawnSide} \d+/{Scenes.SoldierHp}";
            // Right after launch no soldier is up. The first comes within two seconds and the
            // second one SoldierSpawnTime later.
            Assert.Equal(0, Count(device.Execute("look"), soldier));

            device.Execute("wait 2");
            Assert.Equal(1, Count(device.Execute("look"), soldier));
            device.Execute($"wait {Scenes.SoldierSpawnTime}");
            Assert.Equal(2, Count(device.Execute("look"), soldier));

            // Never more than the max live at once; the max is reached.
            var most = 0;
            // Thirty one-second waits sample the live count. It must stay within MaxSoldierCount
            // and reach it at least once.
            for (var i = 0; i < 30; i++)
            {
                device.Execute("wait 1");
                // The side's leader is of the same prefab, so it counts too.
                var live = CloneManager.GetClones().Count(clone => clone.Data.CloneSide == Scenes.SpawnSide && !clone.Data.IsDead && clone.name.StartsWith("Soldier"));
                Assert.InRange(live, 0, Scenes.MaxSoldierCount);
                most = System.Math.Max(most, live);
            }
            Assert.Equal(Scenes.MaxSoldierCount, most);
            // Only one spawner is unlocked, so no rival soldiers appear.
            Assert.Equal(0, Count(device.Execute("look"), $@"unit Soldier\(Clone\) {Scenes.RivalSide} \d+/{Scenes.SoldierHp}"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AFallenLeaderComesBackOnceAndTheCannonsShotKillsTheOtherSideAndTheRivalsSparesThePlayer()
        {
            var device = Launch.NewGame();
            var player = Object.FindObjectOfType<Player>().Data;
            // 100 damage fells the rival leader. After eight seconds exactly one live rival leader
            // must exist, not none and not two.
            DamageManager.Damage(player, Leader(Scenes.RivalSide).Data, 100, null, false);
            device.Execute("wait 8");
            Assert.Equal(1, CloneManager.GetClones().Count(clone => clone.AIData.IsLeader && clone.Data.CloneSide == Scenes.RivalSide && !clone.Data.IsDead));

            // A shot comes from no unit: its deaths count for no side's kill.
            var shotDeaths = new System.Collections.Generic.List<CloneSide>();
            void OnDie(CloneSide from, CloneSide to) { if (from == CloneSide.None) shotDeaths.Add(to); }
            // OnDie is a static event, so the handler is removed in finally and a failed assertion
            // cannot leave it attached for later tests.
            DamageManager.OnDie += OnDie;
            try
            {
                // The player's cannon: every unit of the sides against the player falls, and the buff ends with the shot.
                var enemies = Object.FindObjectsOfType<Unit>().Where(unit => unit.Data != null && !unit.Data.IsDead && !unit.Data.CloneSide.IsPlayerSide()).ToList();
                // Single requires exactly one ShotCannonBuffAsset in the library and throws on
                // none or several.
                var cannon = Resources.Load<BuffLibrary>(nameof(BuffLibrary)).List.OfType<ShotCannonBuffAsset>().Single();
                BuffController.Instance.AddBuff(cannon);
                device.Execute("wait 0.5");
                Assert.All(enemies, unit => Assert.True(unit == null || unit.Data == null || unit.Data.IsDead));
                Assert.NotEmpty(shotDeaths);
                Assert.DoesNotContain(CloneSide.Player, shotDeaths);
                device.Execute("wait 3");
                // Three seconds after the shot the buff has ended.
                Assert.False(BuffController.Instance.HasBuff(cannon));

                // The rivals fire theirs once the player is rich: the player's clone falls, the player stands.
                BuildingsTests.BuildAt(device, Scenes.MinerBarracksPosition);
                device.Execute($"wait {Scenes.BarracksSpawnInterval + 0.5f}");
                Assert.Single(CloneManager.GetClones(), clone => clone.Data.CloneSide == CloneSide.Player);
                shotDeaths.Clear();
                InventoryManager.AddToItem(InventoryManager.CoinId, Scenes.CannonCoins);
                device.Execute("wait 7");
                Assert.Contains(CloneSide.Player, shotDeaths);
                Assert.False(player.IsDead);
                Assert.Equal(0, SaveManager.GameState.MatchState.PlayerDeaths);
            }
            finally
            {
                DamageManager.OnDie -= OnDie;
            }
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ABossWithItsBarPaysItsKillerAndTheNextBossComes()
        {
            var device = Launch.NewGame();
            device.Execute("wait 1");
            Assert.Contains($"text BossHealth: {Scenes.BossHp}/{Scenes.BossHp}", device.Execute("look"));

            // The player's side brings the boss down: its bar falls, its kill pays and shows over it.
            var player = Object.FindObjectOfType<Player>().Data;
            var boss = Object.FindObjectOfType<Boss>().Data;
            var coins = InventoryManager.GetItemCount(InventoryManager.CoinId);
            DamageManager.Damage(player, boss, 40, null, true);
            Assert.Contains($"text BossHealth: {Scenes.BossHp - 40}/{Scenes.BossHp}", device.Execute("look"));
            DamageManager.Damage(player, boss, Scenes.BossHp, null, true);
            device.Execute("wait 0.1");
            var screen = device.Execute("look");
            // The reward is BossHp * CoinsPerBossHp truncated to int; for example, 250 hp at 0.5
            // coins each gives 125.
            var reward = (int)(Scenes.BossHp * Scenes.CoinsPerBossHp);
            Assert.Contains($"+{reward} Coin", screen);
            Assert.DoesNotContain("text BossHealth", screen);
            Assert.Equal(coins + reward, InventoryManager.GetItemCount(InventoryManager.CoinId));

            // Three seconds later the next boss is up at full health. One boss counts toward the
            // quest, whose progress text must read n/3.
            device.Execute("wait 3");
            Assert.Contains($"text BossHealth: {Scenes.BossHp}/{Scenes.BossHp}", device.Execute("look"));
            Assert.Equal(1, QuestsController.Instance.Quest.State.BossCount);
            Assert.Matches(@"^\d+/3$", QuestsController.Instance.Quest.GetMiniQuestProgressText());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ADroneFollowsThePlayersPointAndAttacksAnEnemyThatComesNear()
        {
            var device = Launch.NewGame();
            // The player moves, gets the drone buff and moves again. After half a second the drone
            // must be within 0.2 of DronePoint raised by 0.5.
            device.Execute("hold 1 0 2");
            BuffController.Instance.AddBuff(Resources.Load<BuffLibrary>(nameof(BuffLibrary)).List.OfType<DroneBuffAsset>().Single());
            device.Execute("hold 0 -1 1");
            device.Execute("wait 0.5");
            var drone = Object.FindObjectOfType<Drone>().transform.position;
            var point = Object.FindObjectOfType<Player>().DronePoint.position + new Vector3(0, 0.5f, 0);
            Assert.True(Vector3.Distance(point, drone) < 0.2f, $"drone at {drone}, point at {point}");

            // Walking left brings an enemy clone near, and the drone attacks it.
            device.Execute("hold -1 0 1.5");
            device.Execute("wait 0.5");
            Assert.Matches(@"unit Drone\(Clone\) Player .* attacking EnemyClone\(Clone\)", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheCapAdmitsUpToItsMaxOrWhenForcedAndFreesThePlacesOfUnitsNoLongerOnThePlayer()
        {
            Launch.NewGame();
            var cap = PlayerEnemyController.Instance;
            var units = CloneManager.GetClones().Select(clone => clone.Data).Take(3).ToList();

            // Two unforced adds fill the cap, so the third fails. Re-adding a unit already in
            // succeeds, and a forced add gets in over the max.
            Assert.True(cap.TryAdd(units[0], false));
            Assert.True(cap.TryAdd(units[1], false));
            Assert.False(cap.TryAdd(units[2], false));
            Assert.True(cap.TryAdd(units[0], false));
            Assert.True(cap.TryAdd(units[2], true));

            // None of them has the player as its enemy, so the next frame frees every place.
            Host.Step();
            // units[2] is removed again after the check, so it holds no place afterwards.
            Assert.True(cap.TryAdd(units[2], false));
            cap.TryRemove(units[2]);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AConeSeesWhatItsRaysHitAndDrawsItsFanAndAnAoeCircleFillsToItsRadius()
        {
            Launch.NewGame();
            var cone = Object.Instantiate(GeneralSettings.Instance.RobotConePrefab).GetComponent<ConeVision>();
            cone.transform.position = new Vector3(12, 0, 6);
            // Host.Step runs one frame between placing the cone at (12, 0, 6) and casting its
            // rays. The 30 indices make 10 triangles, which fits a fan of one apex and 11 ray ends
            // over the 12 vertices.
            Host.Step();
            cone.CalculateVision();
            var mesh = cone.GetComponent<MeshFilter>().mesh;
            Assert.Equal(12, mesh.vertices.Length);
            Assert.Equal(30, mesh.triangles.Length);
            // The leader 4 m ahead stops the middle ray; the rays at the edges reach the full 5 m.
            Assert.InRange(mesh.vertices[6].z, 3, 4);
            Assert.Equal(5, mesh.vertices[1].magnitude, 1);

            var circle = new GameObject("Circle").AddComponent<AoeCircleVision>();
            var inside = new GameObject("Inside").transform;
            inside.SetParent(circle.transform);
            // The inner circle is set by reflection because this component is built in code rather
            // than from a prefab.
            Host.Set(circle, "_insideCircle", inside);
            // With Init(3, 1), the outer scale becomes 6, twice the first value. The inner disc
            // grows to 1 over about a second: near 0.5 at 0.5 s and full by 1.1 s.
            circle.Init(3, 1);
            circle.Run();
            Host.Run(0.5f);
            Assert.Equal(6, circle.transform.localScale.x);
            Assert.InRange(inside.localScale.x, 0.4f, 0.6f);
            Host.Run(0.6f);
            Assert.Equal(1, inside.localScale.x);
            Assert.Empty(Host.Errors);
        }
    }
}

