using System;
using System.Collections.Generic;
using AnalyticsPackage.Scripts;
using Game.Scripts.Clone;
using Game.Scripts.Controllers;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Rewards;
using MapManagerPackage.Scripts.Conditions;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Runs a quest's mini quests one after another: counts progress from the game events of the
    /// quest's kind, completes the current one at its target count and hands out its reward when
    /// collected. The quest is done once every reward is collected.
    /// </summary>
    public class MiniQuestsLogic
    {
        private readonly Quest _quest;
        private double _lastMinedCount;

        public Action OnMiniQuestUpdated;
        public Action OnMiniQuestCompleted;
        public Action OnMiniQuestCollectReward;
        public Action OnAllMiniQuestCompleted;

        public MiniQuestsLogic(Quest quest)
        {
            _quest = quest;
        }

        private QuestState State => _quest.State;
        private List<MiniQuestData> Datas => _quest.Asset.MiniQuestDatas;

        /// <summary>
        /// Fills missing saved entries, subscribes to the progress events of the quest's kind and
        /// starts the first mini quest whose reward is not collected yet.
        /// </summary>
        public void Init()
        {
            while (State.MiniQuestsState.Count < Datas.Count)
                State.MiniQuestsState.Add(new MiniQuestState());

            switch (_quest.Asset.QuestType)
            {
                case QuestType.Kill:
                case QuestType.Boss:
                    GameEvents.KillDieCloneActions.OnKill += OnKill;
                    break;
                case QuestType.Mining:
                    _lastMinedCount = GetMinedItemCount();
                    InventoryManager.OnInventoryChanged += OnInventoryChanged;
                    break;
            }

            if (TryGetCurrentIndex(out int index) && State.MiniQuestsState[index].CurrentProgress < 0)
            {
                State.MiniQuestsState[index].CurrentProgress = 0;
                SaveManager.Save();
            }
        }

        /// <summary>
        /// The first mini quest whose reward is not collected; false once all are.
        /// </summary>
        private bool TryGetCurrentIndex(out int index)
        {
            for (index = 0; index < Datas.Count && index < State.MiniQuestsState.Count; index++)
            {
                if (State.MiniQuestsState[index].IsCompletedReward == false)
                    return true;
            }

            index = -1;
            return false;
        }

        private void OnKill(CloneSide killer, CloneSide killed)
        {
            // Kill and boss quests count every enemy the player's side kills, bosses among them.
            if (killer != CloneSide.Player)
                return;

            AddProgress(1);
        }

        private void OnInventoryChanged(string itemId, double count)
        {
            if (_quest.Asset is not MiningQuestAsset miningQuestAsset || miningQuestAsset.ItemAsset == null ||
                itemId != miningQuestAsset.ItemAsset.Id)
                return;

            // Only gains count as mined; spending the item does not take progress back.
            double gained = count - _lastMinedCount;
            _lastMinedCount = count;

            if (gained > 0)
                AddProgress(gained);
        }

        private double GetMinedItemCount()
        {
            return _quest.Asset is MiningQuestAsset { ItemAsset: not null } miningQuestAsset
                ? InventoryManager.GetItemCount(miningQuestAsset.ItemAsset.Id)
                : 0;
        }

        /// <summary>
        /// Progress stops at the target while the completed mini quest waits for its reward.
        /// </summary>
        private void AddProgress(double value)
        {
            if (TryGetCurrentIndex(out int index) == false)
                return;

            MiniQuestState miniQuestState = State.MiniQuestsState[index];

            if (miniQuestState.IsCompleted)
                return;

            miniQuestState.CurrentProgress = Math.Max(miniQuestState.CurrentProgress, 0) + value;
            State.MiniQuestProgressCount = miniQuestState.CurrentProgress;

            if (miniQuestState.CurrentProgress >= Datas[index].TargetCount)
                Complete(index);
            else
                SaveManager.Save();

            OnMiniQuestUpdated?.Invoke();
        }

        private void Complete(int index)
        {
            MiniQuestState miniQuestState = State.MiniQuestsState[index];

            if (miniQuestState.IsCompleted)
                return;

            miniQuestState.CurrentProgress = Math.Max(miniQuestState.CurrentProgress, Datas[index].TargetCount);
            miniQuestState.IsCompleted = true;
            State.CompletedMiniQuestCount = _quest.GetCompletedMiniQuestCount();
            SaveManager.Save();

            ProxyAnalytics.SendMiniQuestCompleted(_quest.Asset.Id, index + 1);
            ConditionManager.UpdateCondition();
            OnMiniQuestCompleted?.Invoke();
        }

        /// <summary>
        /// Completes the current mini quest at once; its reward still waits to be collected.
        /// </summary>
        public void ForceCompleteMiniQuest()
        {
            if (TryGetCurrentIndex(out int index))
                Complete(index);
        }

        /// <summary>
        /// Completes and collects every remaining mini quest in order.
        /// </summary>
        public void ForceCompleteAllMiniQuests()
        {
            while (TryGetCurrentIndex(out int index))
            {
                Complete(index);
                CollectRewardMiniQuest(MiniQuestGiveRewardType.Force);
            }
        }

        public bool CanCollectRewardMiniQuest()
        {
            return TryGetCurrentIndex(out int index) && State.MiniQuestsState[index].IsCompleted;
        }

        /// <summary>
        /// Gives the current mini quest's reward and moves on to the next one; after the last, the
        /// quest is completed.
        /// </summary>
        public void CollectRewardMiniQuest(MiniQuestGiveRewardType type)
        {
            if (CanCollectRewardMiniQuest() == false)
                return;

            TryGetCurrentIndex(out int index);
            State.MiniQuestsState[index].IsCompletedReward = true;
            State.CollectRewardMiniQuestCount++;

            RewardManager.TryGiveReward(Datas[index].RewardData, new ContextRewardItemData());
            ProxyAnalytics.SendMiniQuestGetReward(_quest.Asset.Id, index + 1, type.ToString());

            bool isAllCompleted = TryGetCurrentIndex(out int nextIndex) == false;

            if (isAllCompleted)
            {
                State.IsCompleted = true;
            }
            else if (State.MiniQuestsState[nextIndex].CurrentProgress < 0)
            {
                State.MiniQuestsState[nextIndex].CurrentProgress = 0;
            }

            State.MiniQuestProgressCount = isAllCompleted ? 0 : State.MiniQuestsState[nextIndex].CurrentProgress;
            SaveManager.Save();
            ConditionManager.UpdateCondition();

            OnMiniQuestCollectReward?.Invoke();

            if (isAllCompleted)
            {
                ProxyAnalytics.SendQuestCompleted(_quest.Asset.Id, true);
                OnAllMiniQuestCompleted?.Invoke();
            }
        }

        /// <summary>
        /// The reward of the current mini quest, or null once all are collected.
        /// </summary>
        public RewardData GetCurrentRewardData()
        {
            return TryGetCurrentIndex(out int index) ? Datas[index].RewardData : null;
        }

        /// <summary>
        /// Target count of the current mini quest, or 0 once all are collected.
        /// </summary>
        public int GetCurrentTargetCount()
        {
            return TryGetCurrentIndex(out int index) ? Datas[index].TargetCount : 0;
        }

        /// <summary>
        /// Progress of the current mini quest, never below 0.
        /// </summary>
        public int GetCurrentProgress()
        {
            return TryGetCurrentIndex(out int index) ? (int)Math.Max(State.MiniQuestsState[index].CurrentProgress, 0) : 0;
        }

        /// <summary>
        /// Unsubscribes from the progress events.
        /// </summary>
        public void Destroy()
        {
            GameEvents.KillDieCloneActions.OnKill -= OnKill;
            InventoryManager.OnInventoryChanged -= OnInventoryChanged;
        }
    }
}
