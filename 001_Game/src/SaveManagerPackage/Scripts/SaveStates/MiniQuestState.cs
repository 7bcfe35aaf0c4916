using System;

namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Saved progress of one mini quest; the list in QuestState follows the asset's mini quest
    /// order.
    /// </summary>
    [Serializable]
    public class MiniQuestState : ISaveState
    {
        public bool IsCompleted;
        /// <summary>
        /// Set once the reward of the completed mini quest is collected.
        /// </summary>
        public bool IsCompletedReward;
        /// <summary>
        /// -1 marks progress not yet started.
        /// </summary>
        public double CurrentProgress = -1;
    }
}
