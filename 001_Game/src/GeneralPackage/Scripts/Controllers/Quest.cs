/*
 * Base for a quest made of mini quests. The asset supplies the mini quest data, the saved
 * QuestState holds progress, and a MiniQuestsLogic created by Start tracks the current mini quest.
 * That logic's events are passed on as the quest's own OnMiniQuest events. When all mini quests
 * complete, End stores a per-asset PlayerPrefs flag and raises OnCompleted. Subclasses provide the
 * progress text and may extend Prepare and Clear.
 */
using System;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Rewards;
using Game.Scripts;
using Game.Scripts.Quests;
using SaveManagerPackage.Scripts.SaveStates;
using Random = UnityEngine.Random;

namespace GeneralPackage.Scripts.Controllers
{
    public abstract class Quest : IQuestView
    {
        protected QuestState _state;
        
        private QuestAsset _asset;
        
        public QuestAsset Asset => _asset;

        public Action OnUpdated { get; set; }
        public Action OnMiniQuestUpdated { get; set; }
        public Action OnMiniQuestCompleted { get; set; }
        public Action OnMiniQuestCollectReward { get; set; }
        public Action OnCompleted;
        public QuestState State => _state;
        
        protected MiniQuestsLogic _miniQuestsLogic;

        public virtual void Prepare()
        {
            // Resets the quest and every mini quest state to not started. GetInProgressMiniQuests
            // reads progress -1 as not yet begun.
            _state.IsCompleted = false;
            
            HardCoreMathHelper.ForEachItem(_state.MiniQuestsState, miniQuestState =>
            {
                miniQuestState.IsCompleted = false;
                miniQuestState.IsCompletedReward = false;
                miniQuestState.CurrentProgress = -1;
            });
        }
        
        public void Start()
        {
            // End writes this same key, so a quest that has ended once never builds its mini-quest
            // logic again, and its NeedCount and Count stay 0.
            if (PlayerPrefsHelper.GetBool($"IsEndTutorialQuest_{_asset.Id}"))
                return;

            _miniQuestsLogic = new MiniQuestsLogic(this);
            
            _miniQuestsLogic.OnMiniQuestUpdated += NotifyOnMiniQuestUpdated;
            _miniQuestsLogic.OnMiniQuestCompleted += NotifyOnMiniQuestCompleted;
            _miniQuestsLogic.OnMiniQuestCollectReward += NotifyOnMiniQuestCollectReward;
            // Finishing all mini quests ends the quest. The handlers are attached before Init, so
            // any event raised during Init already reaches them.
            _miniQuestsLogic.OnAllMiniQuestCompleted += End;
            
            _miniQuestsLogic.Init();
        }

        public void ForceCompleteMiniQuest()
        {
            _miniQuestsLogic.ForceCompleteMiniQuest();
        }
        
        public void ForceCompleteAllMiniQuests()
        {
            _miniQuestsLogic.ForceCompleteAllMiniQuests();
        }

        protected void NotifyOnUpdated()
        {
            OnUpdated?.Invoke();
        }

        private void NotifyOnMiniQuestUpdated()
        {
            OnMiniQuestUpdated?.Invoke();
        }
        
        private void NotifyOnMiniQuestCompleted()
        {
            OnMiniQuestCompleted?.Invoke();
        }
        
        private void NotifyOnMiniQuestCollectReward()
        {
            OnMiniQuestCollectReward?.Invoke();
        }

        private void End()
        {
            // The flag is written before OnCompleted fires, so listeners that start another quest
            // find this one already marked as ended.
            PlayerPrefsHelper.SetBool($"IsEndTutorialQuest_{_asset.Id}", true);
            OnCompleted?.Invoke();
        }

        /// <summary>
        /// Stops counting: the mini-quest logic lets go of the game's events until the next Start.
        /// </summary>
        public void Stop()
        {
            _miniQuestsLogic?.Destroy();
            // Clearing the field makes NeedCount and Count fall back to 0 and lets the next Start
            // build a fresh logic.
            _miniQuestsLogic = null;
        }
        
        public int GetCompletedMiniQuestCount()
        {
            int count = 0;
            
            // Counts from the saved state alone, so it also works before Start.
            HardCoreMathHelper.ForEachItem(_state.MiniQuestsState, miniQuestState =>
            {
                if (miniQuestState.IsCompleted)
                    ++count;
            });

            return count;
        }
        
        /// <summary>
        /// Mini quests of the asset whose saved state is completed, in the asset's order.
        /// </summary>
        public MiniQuestData[] GetCompletedMiniQuests()
        {
            return GetMiniQuests(miniQuestState => miniQuestState.IsCompleted);
        }

        /// <summary>
        /// Mini quests of the asset that have started (progress is not -1) and are not completed.
        /// </summary>
        public MiniQuestData[] GetInProgressMiniQuests()
        {
            return GetMiniQuests(miniQuestState => miniQuestState.IsCompleted == false && miniQuestState.CurrentProgress >= 0);
        }

        private MiniQuestData[] GetMiniQuests(Func<MiniQuestState, bool> predicate)
        {
            var result = new System.Collections.Generic.List<MiniQuestData>();
            // Data and state are paired by index up to the shorter list. With five data entries
            // and four states, only the first four are checked.
            int count = Math.Min(_asset.MiniQuestDatas.Count, _state.MiniQuestsState.Count);

            for (int i = 0; i < count; i++)
            {
                if (predicate(_state.MiniQuestsState[i]))
                    result.Add(_asset.MiniQuestDatas[i]);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Target count of the current mini quest; 0 before Start or once all are collected.
        /// </summary>
        public int NeedCount => _miniQuestsLogic?.GetCurrentTargetCount() ?? 0;

        /// <summary>
        /// Progress of the current mini quest; 0 before Start or once all are collected.
        /// </summary>
        public int Count()
        {
            return _miniQuestsLogic?.GetCurrentProgress() ?? 0;
        }

        /// <summary>
        /// Whether every mini quest reward of the quest has been collected.
        /// </summary>
        public bool IsComplete()
        {
            return _state.IsCompleted;
        }

        public int GetMaxMiniQuestsCount()
        {
            // Counts saved mini quest states, not the asset's data entries.
            return _state.MiniQuestsState.Count;
        }

        protected virtual void Clear()
        {
            _state = null;
            
            if(_miniQuestsLogic != null)
                _miniQuestsLogic.Destroy();
        }

        public bool CanCollectRewardMiniQuest()
        {
            // These members pass straight to the mini-quest logic, so they are only usable after
            // Start has built it and before Stop or Clear.
            return _miniQuestsLogic.CanCollectRewardMiniQuest();
        }

        public void CollectRewardMiniQuest(MiniQuestGiveRewardType type)
        {
            _miniQuestsLogic.CollectRewardMiniQuest(type);
        }

        public RewardData GetCurrentRewardData()
        {
            return _miniQuestsLogic.GetCurrentRewardData();
        }

        /// <summary>
        /// The constructor stores only the asset and does not assign _state; every member that
        /// reads the state needs it to be set.
        /// </summary>
        public Quest(QuestAsset asset)
        {
            _asset = asset;
        }

        public abstract string GetMiniQuestProgressText();
    }
}
