/*
 * Tests mode switching and settings through taps and typing on a launched game's screen. Each mode
 * button must show its mode alone, and Play must bring the game back. The settings test also
 * relaunches to check that the typed name was saved.
 */
using Game.Scripts.Buildings;
using GeneralPackage;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameModeTests
    {
        [Fact]
        public void EachModeButtonShowsItsModeAloneAndPlayBringsTheGameBack()
        {
            var device = Launch.NewGame();
            Assert.Equal(GameMode.Play, GameModeManager.Mode);
            // For each mode, the screen shows PlayButton and hides the tapped button; tapping Play
            // restores both.
            foreach (var (button, mode) in new[] { ("ShopButton", GameMode.Shop), ("BarButton", GameMode.Bar), ("ScoreboardButton", GameMode.Scoreboard) })
            {
                device.Execute($"tap {button}");
                Assert.Equal(mode, GameModeManager.Mode);
                var screen = device.Execute("look");
                Assert.Contains("button PlayButton", screen);
                Assert.DoesNotContain(button, screen);

                device.Execute("tap PlayButton");
                Assert.Equal(GameMode.Play, GameModeManager.Mode);
                Assert.Contains($"button {button}", device.Execute("look"));
            }

            device.Execute("tap FinishButton");
            var finish = device.Execute("look");
            // The finish screen shows zero kills and no Finish button, and the next match brings
            // the button back.
            Assert.Contains("text KillsText: 0", finish);
            Assert.DoesNotContain("FinishButton", finish);
            device.Execute("tap NextMatchButton");
            Assert.Contains("button FinishButton", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SettingsKeepTheTypedNameOpenThePrivacyPageAndCloseBackToPlay()
        {
            var device = Launch.NewGame(finishTutorial: true);
            device.Execute("tap SettingsButton");
            var settings = device.Execute("look");
            Assert.Contains("input NicknameInput: Player", settings);
            Assert.Contains("button RestorePurchasesButton", settings);

            device.Execute("tap PrivacyPolicyButton");
            // OpenedUrls[^1] is the last URL opened, which must be the privacy policy page.
            Assert.Equal(GeneralPackage.Scripts.Common.GeneralSettings.Instance.PrivacyPolicyUrl, Application.OpenedUrls[^1]);
            device.Execute("type NicknameInput Ann");
            // The typed name is in the game state at once, with no confirm step.
            Assert.Equal("Ann", SaveManager.GameState.GeneralState.PlayerName);
            device.Execute("tap CloseButton");
            var play = device.Execute("look");
            Assert.DoesNotContain("CloseButton", play);
            Assert.Contains("button SettingsButton", play);
            Assert.Equal(GameMode.Play, GameModeManager.Mode);

            device = Launch.Again();
            device.Execute("tap SettingsButton");
            // The name survives the relaunch.
            Assert.Contains("input NicknameInput: Ann", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }
    }
}
