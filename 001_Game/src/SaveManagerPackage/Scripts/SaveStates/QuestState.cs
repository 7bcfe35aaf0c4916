using System;
using System.Collections.Generic;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Controllers;

namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Saved progress of the quest in progress, including boss HP and mining counts.
    /// </summary>
    [Serializable]
    public class QuestState : ISaveState
    {
        /// <summary>
        /// Asset name of the quest, so the asset is found again in the configured quest list.
        /// </summary>
        public string Id;
        public bool IsCompleted;
        public int CompletedMiniQuestCount;
        /// <summary>
        /// Counted apart from completed mini quests, so a finished mini quest can still have an
        /// unclaimed reward.
        /// </summary>
        public int CollectRewardMiniQuestCount;
        public double MiniQuestProgressCount;
        public float BossHp;
        public int BossCount; 
        public int MiningCount;
        /// <summary>
        /// One entry per mini quest of the asset, in the asset's order.
        /// </summary>
        public List<MiniQuestState> MiniQuestsState = new List<MiniQuestState>();

        [NonSerialized] private QuestAsset _questAsset;
        [NonSerialized] private Quest _currentQuest;

        public QuestState()
        {
        }

        /// <summary>
        /// A fresh state for the asset, with one not-started entry per mini quest.
        /// </summary>
        public QuestState(QuestAsset asset)
        {
            Id = asset.name;
            _questAsset = asset;

            foreach (var _ in asset.MiniQuestDatas)
                MiniQuestsState.Add(new MiniQuestState());
        }

        /// <summary>
        /// The configured quest asset named by Id; null when no configured asset has that name.
        /// </summary>
        public QuestAsset QuestAsset =>
            _questAsset ??= ConfigsController.Instance.UnlocalizedProject.QuestAssets.Find(asset => asset.name == Id);

        /// <summary>
        /// The quest run on this state, made on first use by the kind of its asset.
        /// </summary>
        public Quest CurrentQuest => _currentQuest ??= CreateQuest();

        private Quest CreateQuest()
        {
            return QuestAsset switch
            {
                BossQuestAsset bossQuestAsset => new BossQuest(bossQuestAsset, this),
                MiningQuestAsset miningQuestAsset => new MiningQuest(miningQuestAsset, this),
                _ => new KillQuest(QuestAsset, this)
            };
    }
}
}
