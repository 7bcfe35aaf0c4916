/*
 * Wipes PlayerPrefs so the first boot is a new player, saves a unique name, then reboots to check
 * that the name survives while a change made after Save is lost.
 */
using System;
using GeneralPackage;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SavedStateSurvivesARestartAndUnsavedChangesDoNot()
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Scenes.Boot();
            Assert.True(SaveManager.IsNewPlayer);

            var name = $"Player-{Guid.NewGuid():N}";
            SaveManager.GameState.GeneralState.PlayerName = name;
            SaveManager.Save();
            // This is set after Save on purpose, so the reboot must discard it.
            SaveManager.GameState.GeneralState.IsWasRateUs = true;

            Scenes.Boot();
            Assert.False(SaveManager.IsNewPlayer);
            Assert.Equal(name, SaveManager.GameState.GeneralState.PlayerName);
            Assert.False(SaveManager.GameState.GeneralState.IsWasRateUs);
        }
    }
}
