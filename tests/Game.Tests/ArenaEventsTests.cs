using Func = System.Func<bool>;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ArenaEventsTests
    {
        /// <summary>Waits a tenth of a second at a time until the test holds, for at most the given seconds.</summary>
        internal static bool WaitFor(Device device, Func test, float seconds)
        {
            for (var waited = 0f; waited < seconds; waited += 0.1f)
            {
                if (test()) return true;
                device.Execute("wait 0.1");
            }
            return test();
        }

        /// <summary>The player's hits that came from no unit.</summary>
        private static List<float> BlowsFromNoUnit()
        {
            var blows = new List<float>();
            Object.FindObjectOfType<Player>().Data.OnGetDamage += (from, damage) =>
            {
                if (from == null) blows.Add(damage);
            };
            return blows;
        }

        private static int Mines(bool withUsed = false) => Object.FindObjectsOfType<Mine>(withUsed).Length;

        [Fact]
        public void MinesLaidAtThePlayersStartGoOffUnderItAndHurtIt()
        {
            var device = Launch.NewGame(finishTutorial: true);
            var blows = BlowsFromNoUnit();
            Assert.DoesNotContain("MineLabel", device.Execute("look"));

            // The first event comes a cooldown into play: the mines, one of them under the player.
            Assert.True(WaitFor(device, () => Mines() > 0, Scenes.ArenaEventCooldown));
            device.Execute("wait 0.1");
            Assert.Contains(Scenes.MineDamage, blows);
            Assert.Equal(1, Mines());
            Assert.Contains("text MineLabel: Mine", device.Execute("look"));

            // The other one goes off once armed, and the event is over: its mines are gone.
            device.Execute($"wait {Scenes.MineActivateTime}");
            Assert.DoesNotContain("MineLabel", device.Execute("look"));
            Assert.Equal(0, Mines(withUsed: true));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void EventsStartOnTheirCooldownWhenReadyAndWaitTheLongerOneAfterACannonShot()
        {
            var device = Launch.NewGame(finishTutorial: true);
            Assert.True(WaitFor(device, () => Mines() > 0, Scenes.ArenaEventCooldown));

            // The zones wait for their gems, so the mines come back each cooldown.
            device.Execute($"wait {Scenes.ArenaEventCooldown - 0.5f}");
            Assert.Equal(0, Mines(withUsed: true));
            device.Execute("wait 1");
            Assert.Equal(Scenes.MinePoints.Length, Mines(withUsed: true));
            Assert.Empty(Object.FindObjectsOfType<DeathZone>());
            Assert.Empty(Object.FindObjectsOfType<IllnessZone>());

            // A try that meets a cannon shot starts nothing and the next waits the longer cooldown.
            device.Execute($"wait {Scenes.ArenaEventCooldown - 1.5f}");
            CannonShotController.Instance.Play(CloneSide.Player);
            device.Execute($"wait {Scenes.ArenaEventCannonCooldown - 1}");
            Assert.Equal(0, Mines(withUsed: true));
            device.Execute("wait 2");
            Assert.Equal(Scenes.MinePoints.Length, Mines(withUsed: true));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void OnceThePlayerHoldsGemsTheDeathZoneMovesAndHitsWhatIsNearAndTheIllnessHurtsEveryone()
        {
            var device = Launch.NewGame(finishTutorial: true);
            var gem = GeneralSettings.Instance.GemAsset;
            InventoryManager.AddToItem(new ItemInstance { ItemAsset = gem, Count = Scenes.IllnessGems / 2 });
            var blows = BlowsFromNoUnit();

            Assert.True(WaitFor(device, () => Object.FindObjectOfType<DeathZone>() != null, 10 * Scenes.ArenaEventCooldown));
            var zone = Object.FindObjectOfType<DeathZone>();
            var player = Object.FindObjectOfType<Player>();
            var start = zone.transform.position;
            // The player stands in the zone until its first blow, after its delay.
            Assert.True(WaitFor(device, () =>
            {
                player.transform.position = zone.transform.position;
                return blows.Contains(Scenes.DeathZoneDamage);
            }, 2));
            Assert.True(WaitFor(device, () => zone.transform.position != start, 3));
            Assert.Contains("text DeathZoneLabel: Death zone", device.Execute("look"));
            // The event ends on its time and its zone goes.
            Assert.True(WaitFor(device, () => zone == null, Scenes.ZoneEventsDuration));

            InventoryManager.AddToItem(new ItemInstance { ItemAsset = gem, Count = Scenes.IllnessGems });
            Assert.True(WaitFor(device, () => Object.FindObjectOfType<IllnessZone>() != null, 10 * Scenes.ArenaEventCooldown));
            Assert.True(WaitFor(device, () => blows.Contains(Scenes.IllnessDamage), 3));
            Assert.Empty(Host.Errors);
        }
    }
}
