using System.Collections.Generic;
using Conditions;
using Game.Scripts.Managers;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;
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

            InventoryManager.AddToItem(InventoryManager.CoinId, Scenes.StartCoins);
            var won = device.Execute("look");
            Assert.Contains("button NextMapButton", won);
            Assert.DoesNotContain("ReloadMapButton", won);
            device.Execute("tap NextMapButton");
            device.Execute("wait 1");
            Assert.StartsWith("scene Arena2,", device.Execute("look"));
            Assert.DoesNotContain("NextMapButton", device.Execute("look"));

            InventoryManager.AddToItem(InventoryManager.CoinId, 10 * Scenes.StartCoins);
            device.Execute("tap NextMapButton");
            device.Execute("wait 1");
            Assert.StartsWith("scene Arena,", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ReloadAsksFirstAndALostMapIsPlayedAgain()
        {
            var device = Launch.NewGame();
            var canvases = Canvases.Instance;
            device.Execute("tap ReloadMapButton");
            Assert.Contains("button NoButton", device.Execute("look"));
            device.Execute("tap NoButton");
            Assert.DoesNotContain("YesButton", device.Execute("look"));
            Assert.Same(canvases, Canvases.Instance);

            device.Execute("tap ReloadMapButton");
            device.Execute("tap YesButton");
            device.Execute("wait 1");
            Assert.NotSame(canvases, Canvases.Instance);
            Assert.Contains("button ReloadMapButton", device.Execute("look"));

            var lose = Host.Set(new ReachedGemCountConditionData(), "_count", 1d);
            var map = GeneralSettings.Instance.Maps[0];
            map.LoseConditions = new List<ConditionData> { lose };
            try
            {
                device.Execute("tap ReloadMapButton");
                device.Execute("tap YesButton");
                device.Execute("wait 1");
                InventoryManager.AddToItem(InventoryManager.GemId, 1);
                Assert.Contains("button RetryButton", device.Execute("look"));
                map.LoseConditions = new List<ConditionData>();
                device.Execute("tap RetryButton");
                device.Execute("wait 1");
                var again = device.Execute("look");
                Assert.StartsWith("scene Arena,", again);
                Assert.DoesNotContain("RetryButton", again);
                Assert.Contains("button ReloadMapButton", again);
            }
            finally
            {
                map.LoseConditions = new List<ConditionData>();
            }
            Assert.Empty(Host.Errors);
        }
    }
}
