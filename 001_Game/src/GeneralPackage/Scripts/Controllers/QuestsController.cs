using System.Collections.Generic;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Singleton;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Runs one quest at a time from the saved queue and moves to the next asset in config order
    /// once it completes.
    /// </summary>
    public class QuestsController : Singleton<QuestsController>
    {
        private QuestsState _state;
        
        private Quest _quest;
        public Quest Quest => _quest;

        /// <summary>
        /// Raised after the current quest completes and the next one is queued.
        /// </summary>
        public System.Action OnComplete;

        public void Init()
        {
            _state = SaveManager.GameState.QuestsState;
            
            SetCurrentQuest();

            // SetCurrentQuest already starts the quest, so a second Start would subscribe the
            // mini quests twice.
            if (_quest == null)
                SetNextQuest();
        }

        private void SetNextQuest()
        {
            _quest = null;
            
            QuestAsset nextQuestAsset = GetNextAsset();

            if (nextQuestAsset == null)
            {
                // After the whole chain is done, the last configured quest is queued again.
                nextQuestAsset = GetLastCompletedQuestAsset();
            }
            
            QuestState newStateQuest = new QuestState(nextQuestAsset);
            
            _state.CurrentQuests.AddLast(newStateQuest);
            
            SaveManager.Save();

            SetCurrentQuest();
        }

        public static QuestAsset GetNextAsset() 
        {
            string lastQuestId = ConfigsController.Instance.UnlocalizedProject.QuestAssets[^1].name;
            QuestsState questState = SaveManager.GameState.QuestsState;
            // Returns null once the last configured quest is already completed at the end of the
            // queue.
            if (questState.CurrentQuests.TryGetLast(out QuestState lastQuestState) &&
                lastQuestState.QuestAsset.name is var asset &&
                asset == lastQuestId && 
                lastQuestState.IsCompleted)
            {
                return null;
            }
            
            List<QuestAsset> questAssets = ConfigsController.Instance.UnlocalizedProject.QuestAssets;
            // With no last completed name FindIndex gives -1, so the chain begins at index 0.
            int nextIndex = questAssets.FindIndex(IsLastCompletedQuest) + 1;
            return nextIndex < questAssets.Count ? questAssets[nextIndex] : null;
            
            bool IsLastCompletedQuest(QuestAsset questAsset) => 
                questAsset.name == questState.LastCompletedQuestAssetName;
        }

        public QuestAsset GetLastCompletedQuestAsset() 
        {
            string lastQuestId = ConfigsController.Instance.UnlocalizedProject.QuestAssets[^1].name;
            return ConfigsController.Instance.UnlocalizedProject.QuestAssets.Find(IsLastQuest);
            
            bool IsLastQuest(QuestAsset questAsset) => questAsset.name == lastQuestId;
        }

        private void SetCurrentQuest()
        {
            // Does nothing while a quest is active; OnQuestCompleted clears it first.
            if(_quest != null)
                return;
            
            _quest = null;
            
            if (_state.CurrentQuests.Count == 0 || _state.CurrentQuests.TryFirst(out QuestState state) == false)
                return;
            
            _quest = state.CurrentQuest;
            _quest.Start();
            
            _quest.OnCompleted += OnQuestCompleted;
        }

        private void OnQuestCompleted()
        {
            _quest.OnCompleted -= OnQuestCompleted;
            // The completed quest is at the head of the queue, since SetCurrentQuest always takes
            // the first entry.
            _state.CurrentQuests.RemoveFirst();
            
            _state.LastCompletedQuestAssetName = _quest.Asset.name;
            
            _quest = null;

            SetNextQuest();
            
            SaveManager.Save();
            OnComplete?.Invoke();
        }

        public bool TryGetCurrentQuestAsset(out QuestAsset questAsset)
        {
            questAsset = _quest == null ? null : _quest.Asset;
            return _quest != null;
        }

        public QuestType GetCurrentQuestType()
        {
            return _quest != null ? _quest.Asset.QuestType : default;
        }

        public bool IsBossQuestType => GetCurrentQuestType() == QuestType.Boss;
        
        private void Clear()
        {
            _state.Clear();
            
            _state = null;
            _quest = null;
        }

        private void OnDestroy()
        {
        }
    }
}
