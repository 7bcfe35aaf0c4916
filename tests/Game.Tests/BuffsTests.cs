/*
 * Tests buff pickups end to end in a launched game. Each test starts a game through Launch, drives
 * the player with text commands on the returned Device, and checks both the "look" screen dump and
 * BuffController state. WalkTo turns a target point into a single "hold" joystick command, and
 * Buff loads a buff asset by id from the BuffLibrary resource. Every test ends by asserting that
 * Host.Errors is empty, so any logged error fails it even when the game state looks right.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Game.Scripts.Buffs;
using Game.Scripts.Clone;
using GeneralPackage;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BuffsTests
    {
        /// <summary>Holds the joystick from where the player stands straight to the point.</summary>
        internal static void WalkTo(Device device, Vector3 to)
        {
            var way = to - Object.FindObjectOfType<Player>().transform.position;
            // Dropping the height makes the magnitude the ground distance, so the hold time
            // matches the distance walked on the floor.
            way.y = 0;
            // Joystick x follows world x and joystick y follows world z. For example, a way of (3,
            // 0, 4) gives 0.6 and 0.8 with a time of 5 / PlayerSpeed.
            var (x, y, t) = (way.x / way.magnitude, way.z / way.magnitude, way.magnitude / Scenes.PlayerSpeed);
            // The invariant culture makes the numbers print with a dot, so the command reads the
            // same on any machine locale.
            device.Execute(string.Create(System.Globalization.CultureInfo.InvariantCulture, $"hold {x} {y} {t}"));
        }

        /// <summary>
        /// List.Find returns null when no buff in the library has the id.
        /// </summary>
        private static BuffAsset Buff(string id) => Resources.Load<BuffLibrary>(nameof(BuffLibrary)).List.Find(buff => buff.Id == id);

        [Fact]
        public void APickedUpBuffShowsItsTimeCountingDownAndEndsOnTime()
        {
            var device = Launch.NewGame(finishTutorial: true);
            Assert.DoesNotContain("BuffTime", device.Execute("look"));

            WalkTo(device, Scenes.BuffPickUpPosition);
            device.Execute("wait 0.5");
            // Half a second after the pickup, the timer may read either 10 or 9 seconds, and the
            // pattern accepts both.
            Assert.Matches(@"text BuffTime: 00:(09|10)\n", device.Execute("look"));
            Assert.True(BuffController.Instance.HasBuffById(Scenes.RageBuffId));

            device.Execute("wait 4");
            Assert.Matches(@"text BuffTime: 00:0[56]\n", device.Execute("look"));

            // The total wait since the pickup is now 0.5 + 4 + (duration − 4), which is half a
            // second past the buff's duration.
            device.Execute($"wait {Scenes.RageBuffDuration - 4}");
            Assert.DoesNotContain("BuffTime", device.Execute("look"));
            Assert.False(BuffController.Instance.HasBuffById(Scenes.RageBuffId));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheAidKitHealsThePlayerToFullTheGiftGivesItsCoinsAndTheCannonFiresEachPickedUp()
        {
            var device = Launch.NewGame(finishTutorial: true);
            var health = Object.FindObjectOfType<Player>().Data.Health;
            health.Damage(null, 50, out _);
            Assert.False(health.IsFullHp);
            WalkTo(device, Scenes.AidKitPickUpPosition);
            device.Execute($"wait {Scenes.PickUpDelay}");
            Assert.True(health.IsFullHp);
            device.Execute("wait 2");
            Assert.False(BuffController.Instance.HasBuffById(Scenes.AidKitBuffId));

            using (var coins = new CoinChanges())
            {
                WalkTo(device, Scenes.GiftPickUpPosition);
                device.Execute($"wait {Scenes.PickUpDelay}");
                Assert.Contains((double)Scenes.GiftCoins, coins.All);
            }
            device.Execute("wait 0.1");
            Assert.False(BuffController.Instance.HasBuffById(Scenes.GiftBuffId));

            var enemies = Object.FindObjectsOfType<Unit>().Where(unit => unit.Data != null && !unit.Data.IsDead && !unit.Data.CloneSide.IsPlayerSide()).ToList();
            WalkTo(device, Scenes.CannonPickUpPosition);
            device.Execute($"wait {Scenes.PickUpDelay + 0.5f}");
            Assert.All(enemies, unit => Assert.True(unit == null || unit.Data == null || unit.Data.IsDead));
            Assert.Empty(Host.Errors);
        }
    
        [Fact]
        public void ASavedBuffComesBackAfterARestartWithItsTimeShown()
        {
            Launch.NewGame(finishTutorial: true);
            // The buff is added directly and saved before the restart, so whatever is found after
            // Launch.Again must have come back from the save.
            BuffController.Instance.AddBuff(Buff("power"));
            SaveManager.Save();

            var device = Launch.Again();
            Assert.True(BuffController.Instance.HasBuffById("power"));
            Assert.Matches(@"text BuffTime: (59|1:00):\d\d\n", device.Execute("look"));
            // A maximum of 150 health shows that the restored buff's effect is applied again, not
            // only its timer.
            Assert.Matches(@"unit Player Player \d+/150 ", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }
    }
}
