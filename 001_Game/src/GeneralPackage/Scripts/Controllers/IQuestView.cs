using System;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Rewards;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Read-side contract for a quest panel; the settable callbacks let the view react to
    /// mini-quest progress, completion and reward collection.
    /// </summary>
    public interface IQuestView
    {
        QuestAsset Asset { get; }
        Action OnUpdated { get; set; }
        Action OnMiniQuestUpdated { get; set; }
        Action OnMiniQuestCompleted { get; set; }
        Action OnMiniQuestCollectReward { get; set; }

        string GetMiniQuestProgressText();
        int GetCompletedMiniQuestCount();
        int GetMaxMiniQuestsCount();
        /// <summary>
        /// Target count of the current mini quest.
        /// </summary>
        int NeedCount { get; }
        /// <summary>
        /// Progress of the current mini quest.
        /// </summary>
        int Count();
        /// <summary>
        /// Whether the whole quest is complete.
        /// </summary>
        bool IsComplete();
        RewardData GetCurrentRewardData();
        /// <summary>
        /// Check this before CollectRewardMiniQuest so a reward is only collected when allowed.
        /// </summary>
        bool CanCollectRewardMiniQuest();
        /// <summary>
        /// The type argument chooses how the reward is handed out.
        /// </summary>
        void CollectRewardMiniQuest(MiniQuestGiveRewardType type);
    }
}
