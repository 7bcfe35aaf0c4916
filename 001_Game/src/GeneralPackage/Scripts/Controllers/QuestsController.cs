/*
 * Runs one quest at a time from a saved queue. Init registers an ad-box condition for each quest
 * asset, then starts the first queued quest or queues a new one. When the running quest completes,
 * it leaves the queue and its name is recorded as the last completed and in the completed list.
 * The next asset is then queued and started, and the save and conditions are refreshed. Static
 * helpers read completion for any asset straight from the save.
 */
using System.Collections.Generic;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Singleton;
using MapManagerPackage.Scripts.Conditions;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Scripts.Controllers
{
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
            // Holds the saved quests state itself, so queue changes made here are what
            // SaveManager.Save writes.
            _state = SaveManager.GameState.QuestsState;

            // Each quest's ad boxes wait for its own conditions (SpawnRewardsController subscribes).
            foreach (QuestAsset questAsset in ConfigsController.Instance.UnlocalizedProject.QuestAssets)
            {
                // Assets without spawn-reward data get no ad-box subscriber.
                if (questAsset.SpawnRewardsDatas == null)
                    continue;
                var adBox = new ConditionSubscriber();
                questAsset.SpawnRewardsDatas.AvailableConditions.ForEach(adBox.SubscribeTo);
                ConditionManager.SetConditionSubscriber("available_ad_box", questAsset.Id, adBox);
            }
            
                SetCurrentQuest();

            // SetCurrentQuest already starts the quest, so a second Start would subscribe the
            // mini quests twice.
            if (_quest == null)
                    SetNextQuest();
        }

        private void SetNextQuest()
        {
            _quest = null;
            
            // After the final configured quest is completed, GetNextAsset gives null and the last
            // quest is queued again, so the queue never stays empty.
            QuestAsset nextQuestAsset = GetNextAsset();

            if (nextQuestAsset == null)
            {
                nextQuestAsset = GetLastQuestAsset();
            }
            
            QuestState newQuestState = new QuestState(nextQuestAsset);
            // A new quest is prepared from its beginning (a boss quest starts to follow the bosses).
            newQuestState.CurrentQuest.Prepare();
            
            _state.CurrentQuests.AddLast(newQuestState);
            
            SaveManager.Save();

            SetCurrentQuest();
        }

        public static QuestAsset GetNextAsset() 
        {
            string lastQuestName = ConfigsController.Instance.UnlocalizedProject.QuestAssets[^1].name;
            QuestsState questsState = SaveManager.GameState.QuestsState;
            // If the newest queued quest is the last configured one and is already completed,
            // there is nothing to follow it.
            if (questsState.CurrentQuests.TryGetLast(out QuestState lastQuestState) &&
                lastQuestState.QuestAsset.name == lastQuestName && 
                lastQuestState.IsCompleted)
            {
                return null;
            }
            
            List<QuestAsset> questAssets = ConfigsController.Instance.UnlocalizedProject.QuestAssets;
            // FindIndex gives -1 when no quest name matches, so the first asset follows. With
            // assets A, B and C and B last completed, index 2 gives C. With C last completed,
            // index 3 is past the end and null is returned.
            int nextIndex = questAssets.FindIndex(IsLastCompletedQuest) + 1;
            return nextIndex < questAssets.Count ? questAssets[nextIndex] : null;
            
            bool IsLastCompletedQuest(QuestAsset questAsset) => 
                questAsset.name == questsState.LastCompletedQuestAssetName;
        }

        public QuestAsset GetLastQuestAsset() 
        {
            string lastQuestName = ConfigsController.Instance.UnlocalizedProject.QuestAssets[^1].name;
            // Find returns the first asset carrying the last asset's name. That is the last asset
            // itself unless an earlier one shares its name.
            return ConfigsController.Instance.UnlocalizedProject.QuestAssets.Find(IsLastQuest);
            
            bool IsLastQuest(QuestAsset questAsset) => questAsset.name == lastQuestName;
        }

        private void SetCurrentQuest()
        {
            // Keeps an already running quest, so calling again neither restarts it nor subscribes
            // twice.
            if(_quest != null)
                return;
            
            _quest = null;
            
            // Takes the front of the queue. OnQuestCompleted removes the front, so the quest
            // started here must stay first.
            if (_state.CurrentQuests.Count == 0 || _state.CurrentQuests.TryFirst(out QuestState state) == false)
                return;
            
            _quest = state.CurrentQuest;
            _quest.Start();
            
            _quest.OnCompleted += OnQuestCompleted;
        }

        private void OnQuestCompleted()
        {
            _quest.OnCompleted -= OnQuestCompleted;
            _state.CurrentQuests.RemoveFirst();
            
            // Recorded before SetNextQuest, because GetNextAsset picks the asset that follows this
            // name.
            _state.LastCompletedQuestAssetName = _quest.Asset.name;
            
            if (_state.CompletedQuests.Contains(_quest.Asset.name) == false)
                _state.CompletedQuests.Add(_quest.Asset.name);
            
            // Must be null before SetNextQuest, because SetCurrentQuest returns early while a
            // quest is set.
            _quest = null;

            SetNextQuest();
            
            // Conditions are re-evaluated and OnComplete is raised only once the next quest is
            // queued, started and saved.
            SaveManager.Save();
            ConditionManager.UpdateCondition();
            OnComplete?.Invoke();
        }

        public bool TryGetCurrentQuestAsset(out QuestAsset questAsset)
        {
            // With no running quest, the asset comes back null and the result is false.
            questAsset = _quest == null ? null : _quest.Asset;
            return _quest != null;
        }

        /// <summary>
        /// Whether the asset's quest has been completed: a finished quest leaves the queue with its
        /// asset name in CompletedQuests, a queued one carries its own flag.
        /// </summary>
        public static bool IsQuestCompleted(QuestAsset asset)
        {
            return SaveManager.GameState.QuestsState.CompletedQuests.Contains(asset.name) ||
                   TryGetQueuedState(asset, out QuestState questState) && questState.IsCompleted;
        }

        /// <summary>
        /// Completed mini quests of the asset's quest; all of them once the quest is completed, 0
        /// before it is queued.
        /// </summary>
        public static int GetCompletedMiniQuestCount(QuestAsset asset)
        {
            if (IsQuestCompleted(asset))
                return asset.MiniQuestDatas.Count;

            return TryGetQueuedState(asset, out QuestState questState) ? questState.CompletedMiniQuestCount : 0;
        }

        /// <summary>
        /// Whether any configured quest of the given kind has been completed.
        /// </summary>
        public bool IsQuestTypeCompleted(QuestType questType)
        {
            return ConfigsController.Instance.UnlocalizedProject.QuestAssets.Exists(asset =>
                asset.QuestType == questType && IsQuestCompleted(asset));
        }

        private static bool TryGetQueuedState(QuestAsset asset, out QuestState questState)
        {
            foreach (QuestState state in SaveManager.GameState.QuestsState.CurrentQuests)
            {
                // Queue entries are matched by their Id against the asset's name, and the first
                // match wins.
                if (state.Id == asset.name)
                {
                    questState = state;
                    return true;
                }
            }

            questState = null;
            return false;
        }

        public QuestType GetCurrentQuestType()
        {
            // With no running quest this gives QuestType's default value, so IsBossQuestType is
            // false unless Boss is that default.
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
            if (_quest == null)
                return;

            // Detaches from the running quest before stopping it. A controller that never had a
            // quest does neither.
            _quest.OnCompleted -= OnQuestCompleted;
            _quest.Stop();
        }
    }
}
