/*
 * Checks how play moves between maps. Reaching a coin count wins a map and offers a next-map
 * button, which goes from Arena to Arena2 and then back to Arena. The reload button asks before it
 * rebuilds the scene. Only the player's own deaths lose a map. Each test reads the device's "look"
 * text and ends by requiring that the host logged no errors.
 */
using Game.Scripts.Managers;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MapTests
    {
        [Fact]
        public void AWonMapLeadsToTheNextAndTheLastBackToTheFirst()
        {
            var device = Launch.NewGame();
            Assert.DoesNotContain("NextMapButton", device.Execute("look"));

            // Adding StartCoins on the first map puts the screen in its won state: the next-map
            // button appears and the reload button goes.
            InventoryManager.AddToItem(InventoryManager.CoinId, Scenes.StartCoins);
            var won = device.Execute("look");
            Assert.Contains("button NextMapButton", won);
            Assert.DoesNotContain("ReloadMapButton", won);
            device.Execute("tap NextMapButton");
            device.Execute("wait 1");
            Assert.StartsWith("scene Arena2,", device.Execute("look"));
            // On Arena2 the coins that won Arena are not enough, so the button is gone again.
            Assert.DoesNotContain("NextMapButton", device.Execute("look"));

            // Ten times the start amount wins Arena2, and its next map wraps back to the first,
            // Arena.
            InventoryManager.AddToItem(InventoryManager.CoinId, 10 * Scenes.StartCoins);
            device.Execute("tap NextMapButton");
            device.Execute("wait 1");
            Assert.StartsWith("scene Arena,", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ReloadAsksFirstAndAMapLostByTwoDeathsOnItIsPlayedAgain()
        {
            var device = Launch.NewGame();
            var canvases = Canvases.Instance;
            device.Execute("tap ReloadMapButton");
            Assert.Contains("button NoButton", device.Execute("look"));
            device.Execute("tap NoButton");
            Assert.DoesNotContain("YesButton", device.Execute("look"));
            // Declining leaves the same Canvases instance, so nothing was reloaded. Accepting
            // below replaces the instance because the scene is built anew.
            Assert.Same(canvases, Canvases.Instance);

            device.Execute("tap ReloadMapButton");
            device.Execute("tap YesButton");
            device.Execute("wait 1");
            Assert.NotSame(canvases, Canvases.Instance);
            Assert.Contains("button ReloadMapButton", device.Execute("look"));

            // The player's clones' deaths, counted for its side, do not lose the map.
            for (var death = 1; death <= Scenes.DeathsToLose; death++)
                DamageManager.UpdateKillsAndDeaths(Scenes.SpawnSide, Game.Scripts.Clone.CloneSide.Player);
            // The short wait lets a loss screen appear if the clone deaths had caused one, before
            // checking that none did.
            device.Execute("wait 0.1");
            Assert.DoesNotContain("RetryButton", device.Execute("look"));

            // The player falls to blows as among the enemies, and respawns. A death before the win does not go on to
            // the next map: there one death leaves it in play and the death that makes the map's count loses it.
            var player = Object.FindObjectOfType<Player>();
            // Damage equal to the player's MaxHp is a lethal blow in a single call.
            DamageManager.Damage(null, player.Data, player.Data.Health.MaxHp, null, false);
            InventoryManager.AddToItem(InventoryManager.CoinId, Scenes.StartCoins);
            device.Execute("tap NextMapButton");
            // Each pass waits for the respawn, checks that the map is still in play, and then
            // kills the Player found afresh rather than the one held from before.
            for (var death = 1; death <= Scenes.DeathsToLose; death++)
            {
                device.Execute("wait 1");
                Assert.DoesNotContain("RetryButton", device.Execute("look"));
                player = Object.FindObjectOfType<Player>();
                DamageManager.Damage(null, player.Data, player.Data.Health.MaxHp, null, false);
            }
            var lost = device.Execute("look");
            Assert.Contains("button RetryButton", lost);
            Assert.DoesNotContain("ReloadMapButton", lost);
            // The board counts every death: DeathsToLose from the clone loop, one before the win,
            // and DeathsToLose in this loop. With DeathsToLose = 2 it reads 5.
            Assert.Contains($"text PlayerScoreboardDeaths: {2 * Scenes.DeathsToLose + 1}", lost);

            device.Execute("tap RetryButton");
            device.Execute("wait 1");
            var again = device.Execute("look");
            // Retry replays the lost map, Arena2, with its reload button back and the death count
            // reset to zero.
            Assert.StartsWith("scene Arena2,", again);
            Assert.DoesNotContain("RetryButton", again);
            Assert.Contains("button ReloadMapButton", again);
            Assert.Contains("text PlayerScoreboardDeaths: 0", again);
            Assert.Empty(Host.Errors);
        }
    }
}
