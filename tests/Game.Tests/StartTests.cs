/*
 * Covers a first launch from empty PlayerPrefs, through the consent prompt, to the first map. It
 * also covers a relaunch that must keep the reached map, the coins and the building state, while
 * the start items are given only once.
 */
using System.Linq;
using GeneralPackage;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void ANewPlayerIsAskedForConsentOnceAndThenReachesTheFirstMap()
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Scenes.Boot();
            var device = new Device();
            device.Execute("wait 1");
            var loading = device.Execute("look");
            Assert.StartsWith("scene Loading", loading);
            Assert.Contains("button OkButton", loading);
            // MaxSdk must stay uninitialized until consent is given with OkButton, after which the
            // save records it.
            Assert.False(MaxSdk.IsInitialized());

            device.Execute("tap OkButton");
            device.Execute("wait 1");
            Assert.StartsWith("scene Arena,", device.Execute("look"));
            Assert.True(SaveManager.GameState.GeneralState.IsGDPRAccepted);
            Assert.True(MaxSdk.IsInitialized());

            // Launch.Again restarts on the saved state and must skip the consent prompt. An
            // unknown command answers with a message, and quit returns null.
            device = Launch.Again();
            Assert.StartsWith("scene Arena,", device.Execute("look"));
            Assert.StartsWith("Unknown command", device.Execute("jump"));
            Assert.Null(device.Execute("quit"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheSaveKeepsMapCoinsAndBuildingTypesAndStartItemsAreGivenOnce()
        {
            var device = Launch.NewGame();
            // Adding StartCoins on top of the starting grant makes 2 * StartCoins the expected
            // count after the relaunch; a repeated grant would show 3 * StartCoins.
            GeneralPackage.Scripts.Inventory.InventoryManager.AddToItem("Coin", Scenes.StartCoins);
            device.Execute("tap NextMapButton");
            device.Execute("wait 1");
            var buildings = SaveManager.GameState.BuildingsState;
            // The Gun state is created by type and key, changed and saved, so the relaunch must
            // read ReloadTime 7 back under the same key.
            buildings.TryGetOrCreateNew<GeneralPackage.Buildings.Main.Scripts.GunBuildingState>("Gun").ReloadTime = 7;
            SaveManager.Save();

            device = Launch.Again();
            var screen = device.Execute("look");
            Assert.StartsWith("scene Arena2,", screen);
            Assert.Contains($"text Coins: {2 * Scenes.StartCoins}", screen);
            Assert.Equal(7, SaveManager.GameState.BuildingsState.TryGetOrCreateNew<GeneralPackage.Buildings.Main.Scripts.GunBuildingState>("Gun").ReloadTime);
            Assert.Empty(Host.Errors);
        }
    }
}
