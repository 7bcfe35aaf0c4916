using System.Collections.Generic;
using System.Reflection;
using Coffee.UIExtensions;
using Game.Scripts.Clone;
using Game.Scripts.Quests;
using Game.Scripts.UI;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Items.Scripts;
using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using MapManagerPackage.Scripts.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The match: the quest chain and its panel, the first quest's ad boxes, the kill feed, the scoreboards, the
    /// enemies' views, the tips, the fog of each mode and the loading cog.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Each quest's two mini-quests: the kills they need and what they give.</summary>
        public const int FirstKillTarget = 3;
        public const int SecondKillTarget = 5;
        public const int FirstRewardCoins = 50;
        public const int SecondRewardGems = 5;
        /// <summary>Seconds a completed mini-quest waits for its tap before its reward is given anyway.</summary>
        public const float AutoCollectTime = 10;
        /// <summary>At most this many lines of the kill feed show at once.</summary>
        public const int MaxFeedLines = 3;
        public const string AdsNotReadyText = "No video ready yet";
        public static readonly Color PlayFogColor = new Color(0.6f, 0.7f, 0.8f);
        /// <summary>The first quest's ad boxes, once the player holds some coins: one at a free point some seconds after
        /// the last, for a shorter while, with a few coins (or, less often, more) for the player walking onto it.</summary>
        public const int AdBoxFromCoins = StartCoins + FirstRewardCoins;
        public static readonly Vector3[] AdBoxPoints = { new Vector3(-3, 0, -6), new Vector3(-6, 0, -6) };
        public const float AdBoxMinDelay = 8;
        public const float AdBoxMaxDelay = 10;
        public const float AdBoxTime = 5;
        public const int AdBoxCoins = 20;
        public const int AdBoxBigCoins = 50;

        private static List<QuestAsset> _questAssets;
        private static EnemyViewsAsset _enemyViews;
        private static MatchInfoPanel _feedPanelPrefab;
        private static ScoreboardLineUI _scoreboardLinePrefab;
        private static BaseInfoCell _baseInfoCellPrefab;

        static partial void RegisterMatchAssets(GeneralSettings settings)
        {
            Host.Set(settings, "AdsNotReadyToolTipText", AdsNotReadyText);
            settings.NameColorDatas.Add(new NameColorData { Side = CloneSide.Player, Color = Color.blue });
            settings.NameColorDatas.Add(new NameColorData { Side = CloneSide.Enemy, Color = Color.red });

            // The buff offered for a video while a quest runs: the drone.
            var offers = new AdsBuffButtonDatas { Datas = new List<AdsBuffButtonData> { new AdsBuffButtonData { Weight = 1, BuffAsset = _droneBuff } } };
            _bossQuest.MiniQuestDatas = MiniQuests(settings);
            _bossQuest.AdsBuffButtonDatas = offers;
            var kill = ScriptableObject.CreateInstance<KillQuestAsset>();
            kill.name = kill.Id = "KillQuest";
            kill.MiniQuestDatas = MiniQuests(settings);
            kill.EnemySpawnerDatas = _bossQuest.EnemySpawnerDatas;
            kill.AdsBuffButtonDatas = offers;
            _questAssets = new List<QuestAsset> { _bossQuest, kill };
            _bossQuest.SpawnRewardsDatas = AdBoxes(settings);

            _enemyViews = ScriptableObject.CreateInstance<EnemyViewsAsset>();
            _enemyViews.Views = new List<EnemyViewData>
            {
                new EnemyViewData { DefaultView = _soldierArmor, BigView = _soldierArmor },
                new EnemyViewData { DefaultView = _enemyArmor, BigView = _soldierArmor },
            };
            _enemyViews.AvatarIcons = new List<Sprite> { new Sprite(), new Sprite() };
            _enemyViews.Sides = new List<CloneSide> { CloneSide.Enemy, SpawnSide, RivalSide, CloneSide.Boss };

            _feedPanelPrefab = FeedPanel();
            _scoreboardLinePrefab = ScoreboardLine();
            _baseInfoCellPrefab = Prefab<BaseInfoCell>("BaseInfoCell");
            Host.Set(_baseInfoCellPrefab, "_icon", Child<Image>("BaseInfoIcon", _baseInfoCellPrefab.transform));
        }

        /// <summary>The ad boxes' data: their rewards by weight in one skin, the delays, the time each stays, and their
        /// condition (the player's coins).</summary>
        private static SpawnRewardsData AdBoxes(GeneralSettings settings)
        {
            var box = PickUp("AdBox", Host.Prefab("AdBoxes").transform, Vector3.zero, "Ad box", null);
            Host.Set(box, "_data", new PickUpItemData { PickUpDelay = PickUpDelay, IsInitManually = true, SaveId = "AdBox" });
            return new SpawnRewardsData
            {
                minDelayTimeToSpawn = AdBoxMinDelay, maxDelayTimeToSpawn = AdBoxMaxDelay, timeRelevant = AdBoxTime,
                AvailableConditions = new List<MapManagerPackage.Scripts.Conditions.ConditionData> { CoinCount(AdBoxFromCoins) },
                spawnRewardDatas = new List<SpawnRewardData>
                {
                    new SpawnRewardData { Weight = 3, PickUpItemPrefab = box, RewardData = QuestReward(settings.CoinAsset, AdBoxCoins) },
                    new SpawnRewardData { Weight = 1, PickUpItemPrefab = box, RewardData = QuestReward(settings.CoinAsset, AdBoxBigCoins) },
                },
            };
        }

        /// <summary>The ad boxes' controller with its spawn points.</summary>
        private static void BuildAdBoxPoints(Transform controllers)
        {
            var points = Child<SpawnRewardPoints>("AdBoxPoints", controllers);
            for (var i = 0; i < AdBoxPoints.Length; i++)
                Point($"AdBoxPoint{i + 1}", points.transform, AdBoxPoints[i]);
            Host.Set(Child<SpawnRewardsController>("SpawnRewardsController", controllers), "_rewardPoints", points);
        }

        /// <summary>Kills to make (by the player or its side), the first for coins, the next for gems.</summary>
        private static List<MiniQuestData> MiniQuests(GeneralSettings settings) => new List<MiniQuestData>
        {
            new MiniQuestData { Name = "Defeat the enemies", TargetCount = FirstKillTarget, RewardData = QuestReward(settings.CoinAsset, FirstRewardCoins) },
            new MiniQuestData { Name = "Defeat more enemies", TargetCount = SecondKillTarget, RewardData = QuestReward(settings.GemAsset, SecondRewardGems) },
        };

        private static GiveItemsRewardData QuestReward(ItemAsset item, double count) =>
            Host.Set(new GiveItemsRewardData(), "_giveItems", new List<ItemInstance> { new ItemInstance { ItemAsset = item, Count = count } });

        /// <summary>A line of the kill feed: its text rises a metre over two seconds, then goes back to the pool.</summary>
        private static MatchInfoPanel FeedPanel()
        {
            var panel = Prefab<MatchInfoPanel>("FeedLine");
            var view = Child<CanvasGroup>("FeedLineView", panel.transform);
            Host.Set(panel, "_view", view);
            Host.Set(panel, "_text", Text("FeedText", view.transform));
            Host.Set(panel, "_moveData", new MoveUILogicData { Distance = 1, LifeTime = 2, MoveCurve = AnimationCurve.Linear(0, 0, 1, 1) });
            return panel;
        }

        /// <summary>A line of the scoreboard: the side's place, name and kills.</summary>
        private static ScoreboardLineUI ScoreboardLine()
        {
            var line = Prefab<ScoreboardLineUI>("ScoreboardLine");
            Host.Set(line, "_orderText", Text("ScoreboardPlace", line.transform));
            Host.Set(line, "_nameText", Text("ScoreboardName", line.transform));
            Host.Set(line, "_killText", Text("ScoreboardKills", line.transform));
            Host.Set(line, "_moneyText", Text("ScoreboardMoney", line.transform));
            Host.Set(line, "_playerColor", Color.blue);
            return line;
        }

        static partial void BuildMatch(MapScene map)
        {
            Host.Set(Child<ConfigsController>("ConfigsController", map.Controllers), "_unlocalizedProject",
                Host.Set(ScriptableObject.CreateInstance<ProjectConfigAsset>(), "QuestAssets", _questAssets));
            Child<QuestsController>("QuestsController", map.Controllers);
            BuildAdBoxPoints(map.Controllers);
            Host.Set(Child<EnemyViewsController>("EnemyViewsController", map.Controllers), "_enemyViewsAsset", _enemyViews);
            Child<MatchInfoController>("MatchInfoController", map.Controllers);
            var fog = Child<RenderSettingsController>("RenderSettingsController", map.Controllers);
            Host.Set(fog, "_playModeFogData", new FogData { IsActive = true, Start = 10, End = 40, Color = PlayFogColor });
            Host.Set(fog, "_buildingModeFogData", new FogData { IsActive = false, Color = Color.white });

            BuildQuestPanel(map.Gameplay);
            BuildFeed(map.Gameplay);
            BuildScoreboardPanel(map.Gameplay);
            BuildKillBoard("PlayerScoreboard", CloneSide.Player, new Vector3(-4, 0, -8), map.Level);
            BuildKillBoard("EnemyScoreboard", SpawnSide, new Vector3(4, 0, -8), map.Level);

            var baseInfo = Child<BaseInfoController>("BaseInfo", map.Gameplay);
            Host.Set(baseInfo, "_baseInfoCellPrefab", _baseInfoCellPrefab);
            Host.Set(baseInfo, "_cellParent", baseInfo.transform);
            Host.Set(baseInfo, "_lifeTime", 1.5f);
            Host.Set(baseInfo, "_cooldown", 0.5f);
            Host.Set(baseInfo, "_moveTime", 1f);
            Host.Set(baseInfo, "_moveDistance", 1f);

            // The loading screen the match starts under turns its cog while it shows.
            var match = map.Controllers.GetComponentInChildren<StartMatchController>();
            var loading = (GameObject)typeof(StartMatchController).GetField("_loadingScreenGO", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(match);
            var cog = Child<UICog>("LoadingCog", loading.transform);
            Text("LoadingText", cog.transform).text = "Loading...";
        }

        /// <summary>The quest's panel: its progress, the pips of its mini-quests, the reward, the complete button with
        /// its prompt and auto-collect bar, the tip when no video is ready and the effect.</summary>
        private static void BuildQuestPanel(Transform canvas)
        {
            var quest = Child<QuestUI>("QuestPanel", canvas);
            var view = Child<CanvasGroup>("QuestView", quest.transform);
            Host.Set(quest, "_view", view);
            Host.Set(quest, "_text", Text("QuestText", view.transform));
            Host.Set(quest, "_hideAnimStateTime", 0.3f);
            Host.Set(quest, "_winTextTime", 0.5f);
            Host.Set(quest, "_timeAutoClick", AutoCollectTime);
            Host.Set(quest, "_timeShowCompleteMiniQuestButtonPrompt", 3f);

            var pips = Child<MiniQuestsProgressUI>("MiniQuestsProgress", view.transform);
            var pip = Child<MiniQuestsProgressItemUI>("MiniQuestPip", pips.transform);
            Host.Set(pip, "_view", pip.gameObject.AddComponent<CanvasGroup>());
            Host.Set(pip, "_currentMiniQuestView", Point("PipCurrent", pip.transform, Vector3.zero).gameObject);
            Host.Set(pip, "_completedMiniQuestView", Point("PipCompleted", pip.transform, Vector3.zero).gameObject);
            Host.Set(pip, "_notActiveMiniQuestView", Point("PipNotActive", pip.transform, Vector3.zero).gameObject);
            Host.Set(pips, "_items", new List<MiniQuestsProgressItemUI> { pip });
            Host.Set(quest, "_miniQuestsProgressUI", pips);

            var reward = Child<RewardItemCell>("QuestReward", view.transform);
            Host.Set(reward, "_iconItem", Child<Image>("QuestRewardIcon", reward.transform));
            Host.Set(reward, "_numberItem", Text("QuestRewardCount", reward.transform));
            Host.Set(quest, "_rewardItemCell", reward);

            var button = Button("CompleteMiniQuestButton", view.transform);
            var pulse = button.gameObject.AddComponent<ScaleUpObject>();
            Host.Set(pulse, "_timeScaleUp", 0.1f);
            Host.Set(pulse, "_fromScaleUp", Vector3.one);
            Host.Set(pulse, "_toScaleUp", Vector3.one * 1.2f);
            Host.Set(pulse, "_animationCurve", AnimationCurve.Linear(0, 0, 1, 1));
            Host.Set(pulse, "_hideObjects", new List<GameObject>());
            Host.Set(pulse, "_scaleUpEffectData", new CustomEffectData());
            Host.Set(quest, "_completeMiniQuestButtonView", pulse);
            Host.Set(quest, "_completeMiniQuestButton", button);
            var prompt = Text("CompleteMiniQuestPrompt", view.transform);
            prompt.text = "Tap to collect!";
            Host.Set(quest, "_completeMiniQuestButtonPrompt", prompt.gameObject);
            // Both show once a mini-quest is complete.
            button.gameObject.SetActive(false);
            prompt.gameObject.SetActive(false);
            var bar = Child<ProgressBarUI>("AutoCollectBar", view.transform);
            Host.Set(bar, "_fillImage", bar.gameObject.AddComponent<Image>());
            Host.Set(quest, "_autoClickProgressBar", bar);
            Host.Set(quest, "_completeMiniQuestEffect", Child<UIParticle>("CompleteMiniQuestEffect", view.transform));

            var tipPoint = Point("QuestTipPoint", view.transform, new Vector3(0, 1, 0));
            Host.Set(quest, "_adsNotReadyToolTipDummy", tipPoint);
            var tip = Child<ToolTip>("QuestAdsNotReadyTip", canvas);
            Host.Set(tip, "_view", tip.gameObject.AddComponent<CanvasGroup>());
            Host.Set(tip, "_text", Text("QuestAdsNotReadyText", tip.transform));
            Host.Set(tip, "_distance", 0.5f);
            Host.Set(tip, "_lifeTime", 1f);
            Host.Set(tip, "_moveCurve", AnimationCurve.Linear(0, 0, 1, 1));
            tip.gameObject.SetActive(false);
            Host.Set(quest, "_adsNotReadyToolTip", tip);
        }

        /// <summary>The kill feed: its lines rise from the start point, a few at most, a moment apart.</summary>
        private static void BuildFeed(Transform canvas)
        {
            var feed = Child<MatchInfoUI>("Feed", canvas);
            Host.Set(feed, "MaxInfoCount", MaxFeedLines);
            Host.Set(feed, "_delay", 0.3f);
            Host.Set(feed, "_parent", feed.transform);
            Host.Set(feed, "_startPoint", Point("FeedStart", feed.transform, new Vector3(0, 5, 0)));
            Host.Set(feed, "_prefab", _feedPanelPrefab);
        }

        /// <summary>The scoreboard over the play: a line per side, the player's first.</summary>
        private static void BuildScoreboardPanel(Transform canvas)
        {
            var board = Child<ScoreboardUI>("Scoreboard", canvas);
            var view = Child<CanvasGroup>("ScoreboardView", board.transform);
            Host.Set(board, "_view", view);
            Host.Set(board, "_parent", Point("ScoreboardLines", view.transform, Vector3.zero));
            Host.Set(board, "_prefab", _scoreboardLinePrefab);
            Host.Set(board, "_showDelay", 0.5f);
        }

        /// <summary>A side's kills and deaths, on a board in the world.</summary>
        private static void BuildKillBoard(string name, CloneSide side, Vector3 position, Transform level)
        {
            var board = Child<KillDieScoreboard>(name, level);
            board.transform.position = position;
            Host.Set(board, "_cloneSide", side);
            Host.Set(board, "_killText", Child<TextMeshPro>($"{name}Kills", board.transform));
            Host.Set(board, "_dieText", Child<TextMeshPro>($"{name}Deaths", board.transform));
        }
    }
}
