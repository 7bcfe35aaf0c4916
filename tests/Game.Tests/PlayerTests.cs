/*
 * Tests the player's movement, recovery from falling below the floor, attacking and killing
 * enemies, reviving for gems, regen, camera shake and the bar trigger. Most tests steer through
 * the device's "hold", "wait" and "tap" commands and read positions and health from its "look"
 * text with Place. The attack test instead builds attack logics by hand and calls DoUpdate
 * directly.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Game.Scripts.Clone;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using Start;
using TestPlayerMovementPackage.Scripts.Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests
    {
        /// <summary>
        /// An unlock gate that always answers true, so the attack logics built below do not depend
        /// on any unlock state.
        /// </summary>
        private class Unlocked : IGetUnlocked
        {
            public bool GetIsUnlocked => true;
        }

        /// <summary>The position look prints for the unit of that name, or the camera's.</summary>
        private static Vector3 Place(string screen, string what)
        {
            // Matches the label, any non-space suffix such as "(Clone)", and then the last "at (x,
            // y, z)" on the line. For example, "unit Player Player 100/100 at (0.0, 0.0, 0.0)"
            // gives (0, 0, 0).
            var m = Regex.Match(screen, $@"{Regex.Escape(what)}\S* .*at \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
            Assert.True(m.Success, $"no '{what}' in:\n{screen}");
            float N(int i) => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
            return new Vector3(N(1), N(2), N(3));
        }

        [Fact]
        public void TheJoystickMovesThePlayerOnlyInPlayAndTheCameraFollows()
        {
            var device = Launch.NewGame();
            Assert.Equal(Vector3.zero, Place(device.Execute("look"), "unit Player"));

            // Holding the stick right for two seconds must move the player about 2 × PlayerSpeed
            // along x, within 0.2.
            device.Execute("hold 1 0 2");
            var right = Place(device.Execute("look"), "unit Player");
            Assert.InRange(right.x, 2 * Scenes.PlayerSpeed - 0.2f, 2 * Scenes.PlayerSpeed + 0.2f);
            // An upward hold of one second followed by a second's wait must add only about
            // PlayerSpeed along z and leave x unchanged, so movement ends with the hold.
            device.Execute("hold 0 1 1");
            device.Execute("wait 1");
            var screen = device.Execute("look");
            var up = Place(screen, "unit Player");
            Assert.Equal(right.x, up.x, 2);
            Assert.InRange(up.z, Scenes.PlayerSpeed - 0.2f, Scenes.PlayerSpeed + 0.2f);
            var camera = Place(screen, "camera");
            // The camera must share the player's x and sit 10 units behind in z, to the nearest
            // unit.
            Assert.Equal(up.x, camera.x, 0);
            Assert.Equal(up.z - 10, camera.z, 0);

            // A hold made while the bar screen is open must not move the player, so after Play the
            // position equals the earlier one.
            device.Execute("tap BarButton");
            device.Execute("hold 1 0 1");
            device.Execute("tap PlayButton");
            Assert.Equal(up, Place(device.Execute("look"), "unit Player"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void APlayerBelowTheFloorIsBroughtBackToWhereItStarted()
        {
            Launch.NewGame();
            var player = Object.FindObjectOfType<Player>();
            // At a height of -6 the player is below the floor, and one frame later it is back at
            // the origin.
            player.transform.position = new Vector3(3, -6, 3);
            Host.Step();
            Assert.Equal(Vector3.zero, player.transform.position);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void BesideAnEnemyThePlayerHitsItToAKillThatPaysItsReward()
        {
            var device = Launch.NewGame();
            Assert.Contains("unit EnemyClone(Clone) Enemy 30/30", device.Execute("look"));
            // A short downward hold puts the player beside the enemy. After a second of blows its
            // health reads 10 or 20 of 30, and no reward has been paid yet.
            device.Execute("hold 0 -1 0.5");
            device.Execute("wait 1");
            var hit = device.Execute("look");
            Assert.Matches(@"unit EnemyClone\(Clone\) Enemy [12]0/30", hit);
            Assert.Contains($"text Coins: {Scenes.StartCoins}", hit);

            // One more second ends the enemy, and the coins grow by exactly EnemyKillReward.
            device.Execute("wait 1");
            Assert.Contains($"text Coins: {Scenes.StartCoins + Scenes.EnemyKillReward}", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheAttackStartsOnlyOnAnEnemyInRangeAndInTheConeForACone()
        {
            Launch.NewGame();
            var player = Object.FindObjectOfType<Player>();
            // Freezing the player's own attack component keeps it from choosing a target, so only
            // the logics built here set the enemy.
            player.GetComponentInChildren<PlayerAttack>().Freeze();
            var data = new PlayerAttackData { PlayerData = player.Data };
            var cone = new ConePlayerAttackLogic(new Unlocked(), data);
            var inRange = new InRangePlayerAttackLogic(new Unlocked(), data);

            // At its start position the player has no enemy within range.
            inRange.DoUpdate(0);
            Assert.Null(player.EnemyData.Enemy);

            // In reach of its edge, not its centre, with the enemy behind: the cone misses it and gives up,
            // the range takes it.
            player.transform.position = Scenes.EnemyPosition + new Vector3(0, 0, 2.9f);
            player.transform.rotation = Quaternion.identity;
            cone.DoUpdate(0);
            Assert.Null(player.EnemyData.Enemy);
            inRange.DoUpdate(0);
            var enemy = CloneManager.GetClones().First(clone => clone.Data.CloneSide == CloneSide.Enemy).Data;
            Assert.Same(enemy, player.EnemyData.Enemy);

            // With the target cleared, the cone still misses while facing away. Turning 180° about
            // y faces the enemy, and the cone then takes it.
            player.Data.SetEnemy(null);
            cone.DoUpdate(0);
            player.transform.rotation = Quaternion.Euler(0, 180, 0);
            cone.DoUpdate(0);
            Assert.Same(enemy, player.EnemyData.Enemy);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AKilledPlayerRespawnsFullForItsGemsEachTimeAndRegenHealsOnItsInterval()
        {
            var device = Launch.NewGame();
            // Gems for two revives are added, and each death must cost ReviveGemCost; with a cost
            // of 5 the count goes 10, 5, 0.
            InventoryManager.AddToItem(InventoryManager.GemId, 2 * Scenes.ReviveGemCost);
            var enemy = CloneManager.GetClones()[0].Data;
            var player = Object.FindObjectOfType<Player>();
            for (var death = 1; death <= 2; death++)
            {
                // The player is moved off the origin before each lethal blow, so finding it back
                // at (0, 0, 0) proves it respawned there.
                device.Execute("hold 1 1 1");
                device.Execute("wait 0.1");
                DamageManager.Damage(enemy, player.Data, 100, null, false);
                device.Execute("wait 0.1");
                // Its bar, gone at the death, is back and full.
                Assert.Contains("unit Player Player 100/100 at (0.0, 0.0, 0.0) bar 100%", device.Execute("look"));
                Assert.Equal(2 * Scenes.ReviveGemCost - death * Scenes.ReviveGemCost, InventoryManager.GetItemCount(InventoryManager.GemId));
            }

            // A 20-point hit leaves 80/100, still unhealed at 0.9 s. By 1.1 s one regen tick has
            // restored 5, giving 85 and an 85% bar.
            DamageManager.Damage(enemy, player.Data, 20, null, false);
            device.Execute("wait 0.9");
            Assert.Contains("unit Player Player 80/100", device.Execute("look"));
            device.Execute("wait 0.2");
            Assert.Contains("unit Player Player 85/100 at (0.0, 0.0, 0.0) bar 85%", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AShakeSwingsTheCameraUntilItsTimeIsOver()
        {
            Launch.NewGame();
            var camera = CameraController.Instance.transform;
            var rest = camera.localRotation;
            // Pressing A for one frame starts the shake, and the next frame must show the camera
            // turned from its rest rotation.
            Input.Press(KeyCode.A);
            Host.Step();
            Input.Release(KeyCode.A);
            Host.Step();
            Assert.True(Quaternion.Angle(rest, camera.localRotation) > 0.1f);

            // By 0.6 s the shake is over: the rotation no longer changes over the next 0.2 s and
            // lies within 0.05° of rest.
            Host.Run(0.6f);
            var after = camera.localRotation;
            Host.Run(0.2f);
            Assert.Equal(after, camera.localRotation);
            Assert.True(Quaternion.Angle(rest, after) < 0.05f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void WalkingIntoTheBarTriggerAndConfirmingOpensTheBar()
        {
            var device = Launch.NewGame();
            // Holding up-left for two seconds reaches the bar trigger, which asks for confirmation
            // before the bar screen opens with its Play button.
            device.Execute("hold -1 1 2");
            Assert.Contains("button ConfirmButton", device.Execute("look"));
            device.Execute("tap ConfirmButton");
            Assert.Contains("button PlayButton", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }
    }
}
