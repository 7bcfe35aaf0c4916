/*
 * Tests the quest chain. Kill and mining mini-quests count only their own events, a completed
 * mini-quest pays its reward by tap or after its timer, and a finished quest advances the saved
 * queue. KillEnemies and the DamageManager.NotifyOnKill calls feed the counts, and the device's
 * "look" text shows the quest panel. Launch.Again checks that the queue survives a second launch.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Clone;
using Game.Scripts.Quests;
using GeneralPackage;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using SaveManagerPackage.Scripts.SaveStates;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class QuestsTests
    {
        /// <summary>The player's blows kill that many live enemy clones.</summary>
        internal static void KillEnemies(int count)
        {
            var player = Object.FindObjectOfType<Player>().Data;
            // ToList fixes which live non-player-side clones are chosen before any is killed.
            // Without it, the lazy Where would re-test IsDead while the loop runs.
            foreach (var clone in CloneManager.GetClones().Where(c => !c.Data.IsDead && !c.Data.CloneSide.IsPlayerSide()).Take(count).ToList())
                DamageManager.Damage(player, clone.Data, 1000, null, true);
        }

        private static double Coins => InventoryManager.GetItemCount(InventoryManager.CoinId);

        [Fact]
        public void TheQuestCountsThePlayersKillsAndItsButtonGivesTheRewardAndTheNextMiniQuest()
        {
            var device = Launch.NewGame();
            var start = device.Execute("look");
            // The first mini-quest starts at zero of FirstKillTarget with a coin reward, and no
            // complete button shows yet.
            Assert.Contains($"text QuestText: 0/{Scenes.FirstKillTarget}", start);
            Assert.Contains($"text QuestRewardCount: {Scenes.FirstRewardCoins}", start);
            Assert.DoesNotContain("CompleteMiniQuestButton", start);

            KillEnemies(Scenes.FirstKillTarget);
            var done = device.Execute("look");
            Assert.Contains($"text QuestText: {Scenes.FirstKillTarget}/{Scenes.FirstKillTarget}", done);
            Assert.Contains("button CompleteMiniQuestButton", done);

            var coins = Coins;
            // The tap pays the coins and starts the next mini-quest, whose target and gem reward
            // show after a second. The >= check allows other coins gained meanwhile.
            device.Execute("tap CompleteMiniQuestButton");
            device.Execute("wait 1");
            var next = device.Execute("look");
            Assert.Matches($@"text QuestText: \d+/{Scenes.SecondKillTarget}", next);
            Assert.Contains($"text QuestRewardCount: {Scenes.SecondRewardGems}", next);
            Assert.DoesNotContain("CompleteMiniQuestButton", next);
            Assert.True(Coins >= coins + Scenes.FirstRewardCoins);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AMiniQuestCountsOnlyItsOwnKindAndItsTimerGivesAnUntappedReward()
        {
            var device = Launch.NewGame();
            var quest = QuestsController.Instance.Quest;

            // A kill quest counts the player's side's kills only.
            DamageManager.NotifyOnKill(CloneSide.Enemy1, CloneSide.Enemy2);
            // Enemy1 killing Enemy2 counts nothing, while the player killing the boss counts one.
            Assert.Equal(0, quest.Count());
            DamageManager.NotifyOnKill(CloneSide.Player, CloneSide.Boss);
            Assert.Equal(1, quest.Count());

            // A mining quest counts the gains of its item only: not another item, not spending, not kills.
            var asset = ScriptableObject.CreateInstance<MiningQuestAsset>();
            asset.name = asset.Id = "MiningTest";
            asset.ItemAsset = GeneralSettings.Instance.CoinAsset;
            asset.MiniQuestDatas = new List<MiniQuestData> { new MiniQuestData { TargetCount = 100 } };
            // A QuestState built from the new asset yields its current mini-quest, which counts
            // only between Start and Stop.
            var mining = new QuestState(asset).CurrentQuest;
            mining.Start();
            InventoryManager.AddToItem(InventoryManager.CoinId, 30);
            InventoryManager.AddToItem(InventoryManager.GemId, 5);
            InventoryManager.Withdraw(new ItemInstance { ItemAsset = asset.ItemAsset, Count = 20 });
            DamageManager.NotifyOnKill(CloneSide.Player, CloneSide.Enemy);
            // Only the 30 coins added count; the gems, the 20 withdrawn and the kill change
            // nothing.
            Assert.Equal(30, mining.Count());
            mining.Stop();
            // The kill notified while the mining quest ran also reached the kill quest, bringing
            // it to two.
            Assert.Equal(2, quest.Count());

            // Left untapped, a completed mini-quest gives its reward once its timer runs out.
            quest.ForceCompleteMiniQuest();
            var coins = Coins;
            // One second before AutoCollectTime the button still shows. Two seconds later the
            // reward has been paid untapped and the next mini-quest is up.
            device.Execute($"wait {Scenes.AutoCollectTime - 1}");
            Assert.Contains("button CompleteMiniQuestButton", device.Execute("look"));
            device.Execute("wait 2");
            Assert.True(Coins >= coins + Scenes.FirstRewardCoins);
            Assert.Matches($@"text QuestText: \d+/{Scenes.SecondKillTarget}", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AFinishedQuestMovesTheQueueToTheNextWhichASecondLaunchKeeps()
        {
            var device = Launch.NewGame();
            var completed = 0;
            QuestsController.Instance.OnComplete += () => completed++;
            // Completing every mini-quest ends the quest and raises OnComplete once. KillQuest
            // becomes current, and BossQuest is recorded as completed in the save.
            QuestsController.Instance.Quest.ForceCompleteAllMiniQuests();
            Assert.Equal(1, completed);
            Assert.Equal("KillQuest", QuestsController.Instance.Quest.Asset.Id);
            Assert.Contains("BossQuest", SaveManager.GameState.QuestsState.CompletedQuests);
            device.Execute("wait 1");
            Assert.Matches($@"text QuestText: \d+/{Scenes.FirstKillTarget}", device.Execute("look"));

            // A reloaded map runs the same quest, which counts each kill once.
            device.Execute("tap ReloadMapButton");
            device.Execute("tap YesButton");
            device.Execute("wait 1");
            var quest = QuestsController.Instance.Quest;
            var count = quest.Count();
            DamageManager.NotifyOnKill(CloneSide.Player, CloneSide.Enemy);
            Assert.Equal(count + 1, quest.Count());

            // A second launch on the same save must still have KillQuest as its current quest.
            device = Launch.Again();
            Assert.Equal("KillQuest", QuestsController.Instance.Quest.Asset.Id);
            Assert.Matches($@"text QuestText: \d+/{Scenes.FirstKillTarget}", device.Execute("look"));

            // The last quest done, the chain has no quest left to run and the panel goes.
            QuestsController.Instance.Quest.ForceCompleteAllMiniQuests();
            device.Execute("wait 1");
            Assert.DoesNotContain("QuestText", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }
    }
}
