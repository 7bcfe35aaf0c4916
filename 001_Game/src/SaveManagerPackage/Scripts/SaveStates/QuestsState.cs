using System;
using System.Collections.Generic;

namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Finished quest ids plus the state of the active quest.
    /// </summary>
    [Serializable]
    public class QuestsState : ISaveState
    {
        public List<string> CompletedQuests = new List<string>();
        public QuestState CurrentQuest;
        public int MiniQuestIndex;
        /// <summary>
        /// Asset name of the last quest finished, so the next quest follows it in config order.
        /// </summary>
        public string LastCompletedQuestAssetName;
        /// <summary>
        /// Queue of quests to run; the first entry is the one in progress.
        /// </summary>
        public LinkedList<QuestState> CurrentQuests = new LinkedList<QuestState>();

        /// <summary>
        /// Forgets the queue and the quest chain's progress.
        /// </summary>
        public void Clear()
        {
            CurrentQuests.Clear();
            CompletedQuests?.Clear();
            LastCompletedQuestAssetName = null;
    }
}
}
