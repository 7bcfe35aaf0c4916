using System;

namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Saved progress of the quest in progress, including boss HP and mining counts.
    /// </summary>
    [Serializable]
    public class QuestState : ISaveState
    {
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
    }
}
