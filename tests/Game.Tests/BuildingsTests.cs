/*
 * Tests building places and the buildings they turn into, driving a launched game through Device
 * commands and direct scene changes. Walk and BuildAndStand move the player with the joystick, as
 * a real player would. Put and BuildAt move the player directly and run one frame, so they do not
 * depend on walking speed. Both build helpers step off the place and back on after the build, so
 * the player arrives at the finished building. CoinChanges counts what is paid, and Launch.Again
 * restarts from the save to check what persists.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Game.Scripts.Clone;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BuildingsTests
    {
        /// <summary>
        /// Reads the first "Coins:" number on the screen. A screen without that line makes the
        /// parse throw, which fails the test.
        /// </summary>
        private static double Coins(string screen) =>
            double.Parse(Regex.Match(screen, @"text Coins: ([\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>Holds the joystick from one point straight to another.</summary>
        private static void Walk(Device device, Vector3 from, Vector3 to)
        {
            // Unlike WalkTo, this relies on the caller's start point and keeps any height
            // difference in the distance.
            var way = to - from;
            var (x, y, t) = (way.x / way.magnitude, way.z / way.magnitude, way.magnitude / Scenes.PlayerSpeed);
            device.Execute(string.Create(System.Globalization.CultureInfo.InvariantCulture, $"hold {x} {y} {t}"));
        }

        /// <summary>Puts the player at a point, as if it had walked there, for a frame.</summary>
        private static void Put(Vector3 at)
        {
            Object.FindObjectOfType<Player>().transform.position = at;
            // One frame lets the triggers and buildings see the new position before the next
            // command.
            Host.Step();
        }

        /// <summary>Puts the player on the building's place until it stands, then off and on again to stand at it.</summary>
        internal static void BuildAt(Device device, Vector3 place)
        {
            Put(place);
            // Two seconds on the place is long enough for the tests' buildings to complete.
            device.Execute("wait 2");
            // Two units toward −z takes the player off the place, and the next Put brings it back
            // on.
            Put(place + new Vector3(0, 0, -2));
            Put(place);
        }

        /// <summary>Walks from the start onto the building's place, waits it built, and steps off and on again to
        /// stand at the building.</summary>
        private static void BuildAndStand(Device device, Vector3 from, Vector3 place)
        {
            Walk(device, from, place);
            device.Execute("wait 2");
            // Walking back for 0.6 s and then forward for 0.6 s returns the player to the same
            // spot.
            device.Execute("hold 0 -1 0.6");
            device.Execute("hold 0 1 0.6");
        }

        [Fact]
        public void StandingOnAPlacePaysItsCostToABuildingThatEarnsAndStandsAfterARestart()
        {
            var device = Launch.NewGame();
            // Before anything is paid, the place shows its price text.
            Assert.Contains("text Site1Price: <color=gold>0.05/k</color>", device.Execute("look"));

            // Three seconds east reach the place; a second later the paying has begun.
            device.Execute("hold 1 0 3");
            device.Execute("wait 1");
            var paying = device.Execute("look");
            // One second after arrival, at least 1 coin has been paid but at least 1 coin is still
            // owed, so the paying has started and is not finished.
            Assert.InRange(Coins(paying), Scenes.StartCoins - Scenes.Site1Cost + 1, Scenes.StartCoins - 1);
            Assert.DoesNotContain("Site1Model", paying);

            device.Execute("wait 1");
            var built = device.Execute("look");
            // After one more second the full cost is gone and the model replaces the price text.
            Assert.Contains($"text Coins: {Scenes.StartCoins - Scenes.Site1Cost}", built);
            Assert.Contains("text Site1Model: Site1", built);
            Assert.DoesNotContain("Site1Price", built);
            Assert.Equal(Scenes.Site1Income, PassiveIncomeController.Instance.GetCurrentIncomePerSecond(GeneralSettings.Instance.CoinAsset));

            // The relaunch must keep the building, drop the price text, leave the coins unchanged,
            // and restore the same passive income.
            var again = Launch.Again().Execute("look");
            Assert.Contains("text Site1Model: Site1", again);
            Assert.DoesNotContain("Site1Price", again);
            Assert.Contains($"text Coins: {Scenes.StartCoins - Scenes.Site1Cost}", again);
            Assert.Equal(Scenes.Site1Income, PassiveIncomeController.Instance.GetCurrentIncomePerSecond(GeneralSettings.Instance.CoinAsset));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void APlacePaysOnlyWhileThePlayerStandsOnItAndKeepsWhatWasPaid()
        {
            var device = Launch.NewGame();
            using var coins = new CoinChanges();
            device.Execute("wait 3");
            // Standing at the start for three seconds pays nothing.
            Assert.Equal(0, coins.Paid);

            device.Execute("hold 1 0 3");
            device.Execute("wait 0.7");
            // Half paid, the place is offered the ad: the controller's button follows the place.
            Assert.Equal(GameObject.Find("Site1AdsButtonPoint").transform.position, GameObject.Find("PlaceAdsButtonPoint").transform.position);
            // Walking back west for one second leaves the place, and the amount paid so far must
            // lie strictly between zero and the cost.
            device.Execute("hold -1 0 1");
            var paid = coins.Paid;
            Assert.InRange(paid, 1, Scenes.Site1Cost - 1);
            device.Execute("wait 3");
            // Three seconds off the place change nothing, so no coins are paid and none are
            // returned.
            Assert.Equal(paid, coins.Paid);

            // Back on it, the place waits its delay again and then takes only what is still to pay.
            device.Execute("hold 1 0 1");
            device.Execute("wait 3");
            // The total is compared to 6 decimals and equals the cost exactly, so the earlier part
            // is not charged twice.
            Assert.Equal(Scenes.Site1Cost, coins.Paid, 6);
            Assert.Contains("text Site1Model: Site1", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }
    
        [Fact]
        public void AStationSellsItsBuffOnceToThePlayerStandingAtItAndItsWaitCountsDown()
        {
            var device = Launch.NewGame();
            // The player who built it stays on: it sells once its delay is over.
            Walk(device, Vector3.zero, Scenes.BuffStationPosition);
            device.Execute("wait 2");
            var bought = device.Execute("look");
            // The walk onto the station both builds it and leaves the player standing there, so
            // one build cost and one buff cost have been paid.
            Assert.Contains($"text Coins: {Scenes.StartCoins - Scenes.StationCost - Scenes.BuffCost}", bought);
            Assert.Contains("text BuffStationCost: Coin = 10", bought);
            // A maximum of 150 health shows that the bought buff is in effect.
            Assert.Matches(@"unit Player Player \d+/150 ", bought);

            // The station's bar shows its wait to the next sale, which runs while the player stays.
            var bar = GameObject.Find("BuffStationBar");
            Assert.True(bar.activeSelf);
            var progress = bar.GetComponent<UnityEngine.UI.Image>().fillAmount;
            device.Execute("wait 2");
            // The bar's fill grows while the player stays, which is how the test checks that the
            // wait runs.
            Assert.True(bar.GetComponent<UnityEngine.UI.Image>().fillAmount > progress);
            device.Execute("wait 5");
            // Five more seconds bring no second sale, and the statistic counts one buff.
            Assert.Contains($"text Coins: {Scenes.StartCoins - Scenes.StationCost - Scenes.BuffCost}", device.Execute("look"));
            Assert.Equal(1, GeneralPackage.SaveManager.GameState.StatisticState.GetBuffAdd());
            Assert.Empty(Host.Errors);
        }
    
        [Fact]
        public void TheRobotDroneAndCloneStationsEachSellTheirBuff()
        {
            var device = Launch.NewGame();
            using var coins = new CoinChanges();
            // Each BuildAndStand starts where the last one ended, so the walks chain from one
            // station to the next.
            BuildAndStand(device, Vector3.zero, Scenes.RobotStationPosition);
            device.Execute("wait 1.5");
            var robot = device.Execute("look");
            Assert.Equal(Scenes.StationCost + Scenes.BuffCost, coins.Paid);
            // Max health in the 300s shows the robot buff in effect.
            Assert.Matches(@"unit Player Player \d+/30\d ", robot);

            BuildAndStand(device, Scenes.RobotStationPosition, Scenes.DroneStationPosition);
            device.Execute("wait 1.5");
            var drone = device.Execute("look");
            Assert.Equal(2 * (Scenes.StationCost + Scenes.BuffCost), coins.Paid);
            // A Drone clone on the player side with a maximum of 50 shows the drone buff.
            Assert.Matches(@"unit Drone\(Clone\) Player [\d.]+/50 ", drone);

            BuildAndStand(device, Scenes.DroneStationPosition, Scenes.CloneBuffStationPosition);
            device.Execute("wait 1.5");
            Assert.Equal(3 * (Scenes.StationCost + Scenes.BuffCost), coins.Paid);
            Assert.True(Game.Scripts.Buffs.BuffController.Instance.TryGetActiveCloneBuffAsset(out _));
            Assert.Contains($"text CloneBuffStationCost: Coin = {Scenes.BuffCost}", device.Execute("look"));
            Assert.Equal(3, GeneralPackage.SaveManager.GameState.StatisticState.GetBuffAdd());
            // The joined errors become the failure message.
            Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
        }
    
        [Fact]
        public void TheGunTakesItsShotCostEachReloadOnceItStandsAndHitsTheEnemies()
        {
            var device = Launch.NewGame();
            // Six seconds give an enemy clone time to appear at its full 30 health.
            device.Execute("wait 6");
            Assert.Contains("unit EnemyClone(Clone) Enemy 30/30", device.Execute("look"));

            using var coins = new CoinChanges();
            Walk(device, Vector3.zero, Scenes.GunPosition);
            device.Execute("wait 2");
            var built = device.Execute("look");
            // When it is built, only the station cost is paid; the shot cost is not taken yet.
            Assert.Equal(Scenes.StationCost, coins.Paid);
            Assert.Contains("text GunCost: Coin = 5", built);
            // The reload timer reads 3 or 4 seconds just after the build.
            Assert.Matches(@"text GunTime: 00:0[34]", built);

            device.Execute($"wait {Scenes.GunReloadTime}");
            var shot = device.Execute("look");
            Assert.Equal(Scenes.StationCost + Scenes.GunShotCost, coins.Paid);
            // One shot takes the enemy from 30 to 15 health.
            Assert.Contains("unit EnemyClone(Clone) Enemy 15/30", shot);
            // The shot lowers its target's bar too, though it passes no damage rule.
            var enemy = CloneManager.GetClones().First(clone => clone.Data.CloneSide == CloneSide.Enemy).Data;
            // The bar's fill of 0.5 matches 15/30, checked to 3 decimals.
            Assert.Equal(0.5f, enemy.Health.HealthBarHolder.HealthBar.GetComponentInChildren<UnityEngine.UI.Image>().fillAmount, 3);
            Assert.Equal(1, GeneralPackage.SaveManager.GameState.StatisticState.GetGunShootCount());
            // Host.Set writes the condition's private _count. With a count of 1 and one shot fired
            // it is ready; with a count of 2 it shows 1/2, which is 50%.
            Assert.True(Host.Set(new Conditions.ReachedGunShootCountConditionData(), "_count", 1d).IsReady());
            Assert.Equal("50%", Host.Set(new Conditions.ReachedGunShootCountConditionData(), "_count", 2d).GetCurrentProgressText());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void MinersBreakTheRockForItsCoinsBearItsReflectAndBreakItAgainOnceItIsBack()
        {
            var device = Launch.NewGame();
            // The rock only exists once the mine is built.
            Assert.Null(GameObject.Find("Rock"));

            using var coins = new CoinChanges();
            BuildAt(device, Scenes.MinePosition);
            BuildAt(device, Scenes.MinerBarracksPosition);
            Assert.Equal(2 * Scenes.StationCost, coins.Paid);
            var rock = GameObject.Find("Rock");
            var data = rock.GetComponent<Game.Scripts.Mining.MiningObject>().Data;

            // The miner comes out, goes to the rock, the nearer mining object, and breaks it for its coins.
            for (var i = 0; i < 150 && rock.activeSelf; i++)
                device.Execute("wait 0.1");
            var broken = device.Execute("look");
            Assert.False(rock.activeSelf);
            Assert.Contains($"text ResourceCounter: +{Scenes.RockReward} Coin", broken);
            Assert.Contains("text MineTime: 00:0", broken);
            var miner = CloneManager.GetClones().Single(clone => clone.Data.CloneTargetType == CloneTargetType.MiningObject);
            // The miner's health must be below its maximum by at least the pickaxe damage times
            // the rock's reflect, yet the miner must still be alive.
            Assert.InRange(miner.Data.Health.CurrentHp, 1, Scenes.MinerHp - Scenes.PickaxeDamage * Scenes.RockReflect);

            // Back after its reload at full health, it is broken again.
            device.Execute($"wait {Scenes.MineReloadTime}");
            Assert.True(rock.activeSelf);
            // The rock comes back at its full health after the reload.
            Assert.Equal(Scenes.RockMaxHp, data.Health.CurrentHp);
            // The second break is given up to 20 s.
            for (var i = 0; i < 200 && rock.activeSelf; i++)
                device.Execute("wait 0.1");
            Assert.False(rock.activeSelf);
            Assert.Contains($"text ResourceCounter: +{Scenes.RockReward} Coin", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AOneTimeCrystalOnceBrokenStaysGoneAfterARestart()
        {
            Launch.NewGame();
            var crystal = GameObject.Find("CrystalRock").GetComponent<Game.Scripts.Mining.MiningObject>();
            // One hit equal to the rock's full health, with the player as the source, breaks it.
            // The frame step lets the removal and the reward happen.
            DamageManager.Damage(Object.FindObjectOfType<Player>().Data, crystal.Data, Scenes.RockMaxHp, null, false);
            Host.Step();
            Assert.Null(GameObject.Find("CrystalRock"));
            Assert.Equal(Scenes.StartCoins + Scenes.RockReward, InventoryManager.GetItemCount(InventoryManager.CoinId));

            Launch.Again();
            // After the restart the crystal stays absent, so its broken state was saved.
            Assert.Null(GameObject.Find("CrystalRock"));
            Assert.Empty(Host.Errors);
        }
    
        [Fact]
        public void TheRegenBuildingAddsItsRegenToThePlayers()
        {
            var device = Launch.NewGame();
            BuildAt(device, Scenes.RegenPosition);
            var player = Object.FindObjectOfType<Player>().Data;
            // The damage comes from the first clone, so the player drops from 100 to 50.
            DamageManager.Damage(CloneManager.GetClones()[0].Data, player, 50, null, false);
            device.Execute("wait 1.1");
            // After 1.1 s the player is expected at 50 + 5 + BuildingRegen, so the building's
            // regen comes on top of the other 5.
            Assert.Contains($"unit Player Player {50 + 5 + Scenes.BuildingRegen}/100", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheBarracksSpawnsClonesOnlyOnceTheCapsuleUnlocksThemAndUpToTheirCount()
        {
            var device = Launch.NewGame();
            using var coins = new CoinChanges();
            BuildAt(device, Scenes.BarracksPosition);
            device.Execute($"wait {3 * Scenes.BarracksSpawnInterval}");
            // For three spawn intervals no soldier appears while the capsule is still locked.
            Assert.DoesNotContain("unit Soldier(Clone) Player", device.Execute("look"));

            BuildAt(device, Scenes.CapsulePosition);
            Assert.True(Object.FindObjectOfType<CapsuleBuilding>().State.IsUnlocked);
            // Two intervals plus half a second after the unlock, a soldier has spawned.
            device.Execute($"wait {2 * Scenes.BarracksSpawnInterval + 0.5f}");
            Assert.Contains("unit Soldier(Clone) Player", device.Execute("look"));
            // The player beside its own soldier does not strike it.
            var soldier = CloneManager.GetClones().First(clone => clone.Data.CloneSide == CloneSide.Player);
            Put(soldier.transform.position);
            device.Execute("wait 1");
            // Standing beside its own soldier for a second leaves the soldier at full health.
            Assert.Equal(soldier.Data.Health.MaxHp, soldier.Data.Health.CurrentHp);
            device.Execute($"wait {4 * Scenes.BarracksSpawnInterval}");
            var screen = device.Execute("look");
            // Four more intervals cannot push the soldier count past MaxPlayerClones.
            Assert.Equal(Scenes.MaxPlayerClones, Regex.Matches(screen, @"unit Soldier\(Clone\) Player").Count);
            // The soldiers walk off to fight the enemy sides.
            Assert.Matches(@"unit Soldier\(Clone\) Player .* attacking Soldier", screen);
            // Only the two build costs were paid, so the barracks' spawns cost nothing.
            Assert.Equal(2 * Scenes.StationCost, coins.Paid);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheTriggerBarracksPaysForEachCloneItSpawnsAndCountsIt()
        {
            var device = Launch.NewGame();
            using var coins = new CoinChanges();
            BuildAt(device, Scenes.TriggerBarracksPosition);
            Assert.Contains($"text TriggerBarracksCost: Coin = {Scenes.TriggerSpawnCost}", device.Execute("look"));

            device.Execute($"wait {Scenes.TriggerSpawnInterval + 0.2f}");
            // A little over one interval after the build, one clone has spawned and one spawn cost
            // has been paid.
            Assert.Equal(Scenes.StationCost + Scenes.TriggerSpawnCost, coins.Paid);
            Assert.Single(Regex.Matches(device.Execute("look"), @"unit Soldier\(Clone\) Player"));
            device.Execute($"wait {2 * Scenes.TriggerSpawnInterval}");
            // Two more intervals bring the total to exactly two spawn costs, matching the two
            // spawns counted in the statistic.
            Assert.Equal(Scenes.StationCost + 2 * Scenes.TriggerSpawnCost, coins.Paid);
            Assert.Equal(2, GeneralPackage.SaveManager.GameState.StatisticState.GetCloneSpawnable());
            // As with the gun condition, a count of 2 is ready, and a count of 4 reads 2/4, which
            // is 50%.
            Assert.True(Host.Set(new Conditions.ReachedSpawnCloneByTriggerCountConditionData(), "_count", 2d).IsReady());
            Assert.Equal("50%", Host.Set(new Conditions.ReachedSpawnCloneByTriggerCountConditionData(), "_count", 4d).GetCurrentProgressText());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheDoorsOpenForThePlayerOnceTheyStandAndCloseBehindIt()
        {
            var device = Launch.NewGame();
            // Built with the player on their place, they open at once.
            Put(Scenes.DoorsPosition);
            var door = GameObject.Find("Door").transform;
            device.Execute("wait 2");
            // Built with the player already on the place, the door has moved by the open offset.
            Assert.Equal(Scenes.DoorsPosition + Scenes.DoorOpenOffset, door.position);

            // Three units toward −z takes the player off, and after a second the door is back at
            // its closed position.
            Put(Scenes.DoorsPosition + new Vector3(0, 0, -3));
            device.Execute("wait 1");
            Assert.Equal(Scenes.DoorsPosition, door.position);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheTeleportTakesThePlayerStandingInItToTheSecondFloorShownWhileItIsThere()
        {
            var device = Launch.NewGame();
            Assert.DoesNotContain("SecondFloorLabel", device.Execute("look"));

            Walk(device, Vector3.zero, Scenes.TeleportPosition);
            // Half a second past the teleport time, the player stands on the second floor at (25,
            // 0, 20).
            device.Execute($"wait {Scenes.TeleportTime + 0.5f}");
            var up = device.Execute("look");
            Assert.Contains("text SecondFloorLabel: Second floor", up);
            Assert.Contains("unit Player Player 100/100 at (25.0, 0.0, 20.0)", up);
            Assert.Equal(Game.Scripts.Buildings.TeleportDestinationType.SecondFloor, Object.FindObjectOfType<Player>().Data.TeleportDestinationType);

            // Walking back for 1.5 s leaves the second floor, and its label hides.
            device.Execute("hold 0 -1 1.5");
            Assert.DoesNotContain("SecondFloorLabel", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void APlaceShowsOnceItsConditionHoldsAndALockedOneTakesNothing()
        {
            var device = Launch.NewGame();
            var start = device.Execute("look");
            Assert.DoesNotContain("Site2Price", start);
            Assert.Contains("text Site3Price", start);

            // Adds just enough coins that the total equals Site2ShowCoins, the amount at which the
            // second place shows.
            InventoryManager.AddToItem(InventoryManager.CoinId, Scenes.Site2ShowCoins - Scenes.StartCoins);
            Assert.Contains("text Site2Price", device.Execute("look"));

            Put(Scenes.Site3Position);
            device.Execute("wait 3");
            var locked = device.Execute("look");
            // Three seconds on the locked third place leave the coins unchanged and build nothing.
            Assert.Contains($"text Coins: {Scenes.Site2ShowCoins}", locked);
            Assert.DoesNotContain("Site3Model", locked);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SavedStandingBuildingsInitBeforeTheyCompleteAndWorkAfterARestart()
        {
            var device = Launch.NewGame();
            BuildAt(device, Scenes.RegenPosition);
            BuildAt(device, Scenes.BuffStationPosition);
            // The extra 1.5 s lets the buff station make its first sale, which is why one buff
            // cost appears in the total.
            device.Execute("wait 1.5");
            Assert.Contains($"text Coins: {Scenes.StartCoins - 2 * Scenes.StationCost - Scenes.BuffCost}", device.Execute("look"));

            device = Launch.Again();
            var again = device.Execute("look");
            Assert.Contains("text RegenModel: Regen", again);
            Assert.Contains("text BuffStationModel: BuffStation", again);
            // After the restart, the regen building has its own state type.
            Assert.IsType<HealthRegenBuildingState>(Object.FindObjectOfType<HealthRegenBuilding>().State);
            DamageManager.Damage(CloneManager.GetClones()[0].Data, Object.FindObjectOfType<Player>().Data, 50, null, false);
            device.Execute("wait 1.1");
            // The restored regen building heals the same as a freshly built one.
            Assert.Contains($"unit Player Player {50 + 5 + Scenes.BuildingRegen}/100", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }
    }
}
