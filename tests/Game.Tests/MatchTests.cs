/*
 * Covers the match screens: the kill feed and scoreboards, the finish screen and the next match,
 * and the feed's limit on lines shown at once as they rise. It also covers the quest tip shown
 * when no rewarded video is ready, collected-item icons queued one at a time, and the fog each
 * game mode sets. Every test starts a new game through Launch, acts on static managers or the
 * device, matches the device's "look" text, and finally requires Host.Errors to be empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using GeneralPackage;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MatchTests
    {
        [Fact]
        public void AKillShowsInTheFeedAndOnTheBoardsAndTheFinishShowsTheKillsUntilTheNextMatch()
        {
            var device = Launch.NewGame();
            device.Execute("wait 1");
            var start = device.Execute("look");
            Assert.Contains($"text {Scenes.SpawnSide}Name: {Scenes.SpawnSide}", start);
            Assert.Contains("text ScoreboardName: Player", start);
            Assert.Contains("text ScoreboardName: Enemy", start);

            // The match state object is held before the kill, so the same object can be checked
            // after the next match resets its counter.
            var match = SaveManager.GameState.MatchState;
            var kills = match.Player.Kills;
            // Only a live enemy clone is chosen, so the 1000-point blow from the player is a kill
            // that the feed and both boards report.
            var rival = CloneManager.GetClones().First(clone => clone.Data.CloneSide == CloneSide.Enemy && !clone.Data.IsDead);
            DamageManager.Damage(Object.FindObjectOfType<Player>().Data, rival.Data, 1000, null, true);
            device.Execute("wait 0.1");
            var screen = device.Execute("look");
            // The feed line wraps the marker between killer and victim in rich-text colour tags.
            Assert.Contains("text FeedText: Player killed <color=red>></color> Enemy", screen);
            Assert.Contains($"text PlayerScoreboardKills: {kills + 1}", screen);
            Assert.Contains($"text ScoreboardKills: {kills + 1}", screen);

            device.Execute("tap FinishButton");
            // The finish screen must show a nonzero kill count. After the next match the mode is
            // Play again and the held match state reads zero kills.
            Assert.Matches(@"text KillsText: [1-9]", device.Execute("look"));
            device.Execute("tap NextMatchButton");
            Assert.Equal(GameMode.Play, GameModeManager.Mode);
            Assert.Equal(0, match.Player.Kills);
            device.Execute("wait 1");
            var next = device.Execute("look");
            Assert.DoesNotContain("KillsText", next);
            Assert.Contains("button FinishButton", next);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheFeedShowsAtMostItsCountAtOnceEachLineRisingAndTheRestInTurn()
        {
            var device = Launch.NewGame();
            // Five lines are queued at once; at every look below, no more than Scenes.MaxFeedLines
            // may be visible.
            for (var i = 0; i < 5; i++)
            {
                var data = new MatchInfoData();
                data.SetText($"line {i}");
                MatchInfoUI.Instance.AddData(data);
            }

            // The first line's panel is found by its text, so its rise can be measured from its
            // starting height.
            var panel = Object.FindObjectsOfType<MatchInfoPanel>().Single(p => p._text.text == "line 0").transform;
            var y = panel.position.y;
            var seen = new HashSet<string>();
            // Forty waits of 0.25 s cover ten seconds. At each step the visible count is bounded,
            // and by the second step the first panel must have moved up.
            for (var step = 0; step < 40; step++)
            {
                device.Execute("wait 0.25");
                var lines = Regex.Matches(device.Execute("look"), @"text FeedText: (.*)").Select(m => m.Groups[1].Value).ToList();
                Assert.InRange(lines.Count, 0, Scenes.MaxFeedLines);
                seen.UnionWith(lines);
                if (step == 1)
                    Assert.True(panel.position.y > y);
            }
            // Assert.Subset requires all five lines to have been seen at some step. The panel
            // objects, inactive ones included, must still number between one and the limit.
            Assert.Subset(seen, new HashSet<string> { "line 0", "line 1", "line 2", "line 3", "line 4" });
            Assert.InRange(Object.FindObjectsOfType<MatchInfoPanel>(true).Length, 1, Scenes.MaxFeedLines);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheTipsShowWhenNoVideoIsReadyAndTheCollectedItemsIconsShowInTurn()
        {
            var device = Launch.NewGame();
            // A video just watched leaves none ready: the completed mini-quest's tip says so.
            AdsController.Instance.AdsRewardedLogic.ActivateWithRewardedVideo(() => { }, "test", "tests", InventoryManager.CoinId, 1);
            Assert.False(AdsRewardedLogic.IsRewardedVideoReady);
            QuestsController.Instance.Quest.ForceCompleteMiniQuest();
            Assert.Contains($"text QuestAdsNotReadyText: {Scenes.AdsNotReadyText}", device.Execute("look"));

            // Collected items' icons show one at a time, each for its life time.
            var icon = GeneralSettings.Instance.CoinAsset.Sprite;
            // Two icons are queued, and one Host.Step lets the first cell appear with the coin
            // sprite.
            BaseInfoController.Instance.AddData(new BaseInfoData { Icon = icon, CanShow = () => true });
            BaseInfoController.Instance.AddData(new BaseInfoData { Icon = icon, CanShow = () => true });
            Host.Step();
            Assert.Same(icon, Object.FindObjectsOfType<BaseInfoCell>().Single().GetComponentInChildren<UnityEngine.UI.Image>().sprite);
            // A single cell still shows at 2.2 s and none shows two seconds later, so the two
            // icons appear in turn, never together.
            device.Execute("wait 2.2");
            Assert.Single(Object.FindObjectsOfType<BaseInfoCell>());
            device.Execute("wait 2");
            Assert.Empty(Object.FindObjectsOfType<BaseInfoCell>());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PlaySetsItsFogAndAModeWithoutFogDataKeepsTheFogAsItIs()
        {
            var device = Launch.NewGame();
            // Play applies the fog colour (0.6, 0.7, 0.8). With fog switched off, the shop leaves
            // it off, and returning to Play turns it on again with Play's colour.
            Assert.Contains("\nfog (0.6, 0.7, 0.8)", device.Execute("look"));
            RenderSettings.fog = false;
            device.Execute("tap ShopButton");
            Assert.DoesNotContain("\nfog (", device.Execute("look"));
            device.Execute("tap PlayButton");
            Assert.Contains("\nfog (0.6, 0.7, 0.8)", device.Execute("look"));
            Assert.Equal(Scenes.PlayFogColor.b, RenderSettings.fogColor.b);
            Assert.Empty(Host.Errors);
        }
    }
}
