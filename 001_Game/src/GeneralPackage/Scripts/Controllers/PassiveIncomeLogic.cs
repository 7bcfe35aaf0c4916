/*
 * Accumulates passive income for one item asset. The per-second rate feeds a repeating add-income
 * timer that grows the held amount, while a second timer decides when the collection trigger is
 * shown. When the base-info logic completes, CollectIncome scales the held amount by the collect
 * multiplier, turns it into an ItemInstance, starts its moving view, resets the count and restarts
 * both timers. Held counts and view flags live in _state.
 */
using System;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    public partial class PassiveIncomeLogic
    {
        private double _currentIncomePerSecond;

        private PassiveIncomeData _data;

        private PassiveIncomeItemState _state;
        
        private WaitTimeLogic _showTriggerObjectLogic;
        private WaitTimeLogic _addIncomeLogic;
        
        public Action<ItemAsset> OnIncomeCollected;

        private StartBaseInfoLogic _startBaseInfoLogic;
        
        /// <summary>
        /// The factor is 1 + (multiplier type as int - 1) * CollectMultiplier. A type that casts to
        /// 1 leaves the rate unchanged, while a type that casts to 3 with CollectMultiplier 0.5
        /// doubles it, so 10 becomes 20.
        /// </summary>
        public double CurrentIncomePerSecond => 
            _currentIncomePerSecond * (1 + ((int) _state.CollectMultiplierType - 1) * _data.CollectMultiplier);

        public void AddIncomePerSecond(double addIncomePerSecond)
        {
            _currentIncomePerSecond += addIncomePerSecond;
            
            UpdateView();
        }

        /// <summary>
        /// The view gets the raw rate, but the zero check uses the multiplied one. A zero rate
        /// hides a shown trigger and clears its stored wait; any other rate shows the trigger and
        /// restarts both timers.
        /// </summary>
        private void UpdateView()
        {
            _startBaseInfoLogic.UpdateIncomePerSecondItems(_currentIncomePerSecond);
            
            if (CurrentIncomePerSecond == 0)
            {
                if(TryHideIncomeTrigger())
                    _state.StartSecondsBeforeTrigger = 0f;
            }
            else
            {
                ShowIncomeTrigger(); 
                RestartShowTriggerLogic();
                RestartAddIncomeLogic();
            }
        }

        public void DoUpdate(float deltaTime)
        {
            // The add-income timer ticks only while it is waiting, so after it completes it stays
            // idle until something restarts it. The show-trigger timer ticks every frame.
            if (_addIncomeLogic.IsDuringWait)
                _addIncomeLogic.DoUpdate(deltaTime);
            
            _showTriggerObjectLogic.DoUpdate(deltaTime);
        }

        private void AddIncome()
        {
            if (CurrentIncomePerSecond == 0)
            {
                _state.IsShowIncomeTrigger = true;
                
                _startBaseInfoLogic.ForceEndOnComplete();
                
                return;
            }

            // Each tick adds rate / (targetFrameRate * TimeToCollect). At 60 per second, a target
            // of 60 frames and TimeToCollect 2, the held amount grows by 0.5 per tick.
            _state.LastResourceHolderCount += (float)CurrentIncomePerSecond / (Application.targetFrameRate * _data.TimeToCollect);
            _state.IsShowMaxInfo = IsMax();
            
            _startBaseInfoLogic.UpdateCountCollecting(_state.LastResourceHolderCount);
            UpdateText();
            
            // Restarting here makes the add-income timer repeat for as long as the rate stays
            // above zero.
            _addIncomeLogic.Restart();
        }

        public void ForceShowIncomeTrigger()
        {
            if (_state.IsShowIncomeTrigger)
                return;

            ShowIncomeTrigger();
            RestartShowTriggerLogic();
            
            // Firing the timer's completion directly runs its handlers at once instead of waiting
            // out the delay.
            _showTriggerObjectLogic.OnComplete?.Invoke();
        }

        private void ShowIncomeTrigger()
        {
            // Returns early if the trigger is already shown, or if the data's item asset equals
            // its type's default.
            if (_state.IsShowIncomeTrigger || _data.ItemAsset.Equals(default))
                return;
            
            Init();
            UpdateMaxInfoObject();

            _state.IsShowMaxInfo = IsMax();
            
            _state.IsShowIncomeTrigger = true;

            _startBaseInfoLogic.ForceEndOnComplete();
        }

        private bool TryHideIncomeTrigger()
        {
            if (_state.IsShowIncomeTrigger == false)
                return false;
            
            _state.IsShowIncomeTrigger = false;
            return true;
        }

        private void CollectIncome()
        {
            if (_state.LastResourceHolderCount < 0)
                return;
            
            // Uses the same multiplier factor as CurrentIncomePerSecond, applied here to the held
            // amount rather than to the rate.
            double amount = _state.LastResourceHolderCount *
                                (1 + ((int) _state.CollectMultiplierType - 1) * _data.CollectMultiplier);
            ItemInstance itemInstance = new ItemInstance { ItemAsset = _data.ItemAsset, Count = amount };
            
            OnIncomeCollected?.Invoke(_data.ItemAsset);
            
            _state.LastResourceHolderCount = 0;
            _state.IsShowMaxInfo = false;
            
            RestartAddIncomeLogic();
            
            _startBaseInfoLogic.StartMoving(itemInstance);
            UpdateText();
            
            HideIncomeTrigger();
            // The trigger shows again after its wait.
            RestartShowTriggerLogic();
        }

        private void HideIncomeTrigger()
        {
            _state.IsShowMaxInfo = false;
            
            _state.IsShowIncomeTrigger = false;
        }

        private void RestartShowTriggerLogic()
        {
            // The reduction builds up on the timer itself. Starting from a wait of 3 with an
            // offset of 1, three restarts in a row leave 2, then 1, then 0, and it stays clamped
            // at 0.
            _showTriggerObjectLogic.StartSecondsBeforeTrigger -= _data.ShowTriggerOffsetTime;
            
            if (_showTriggerObjectLogic.StartSecondsBeforeTrigger < 0)
                _showTriggerObjectLogic.StartSecondsBeforeTrigger = 0;
            
            _showTriggerObjectLogic.Restart();
        }
        
        private void RestartAddIncomeLogic()
        {
            _addIncomeLogic.Restart();
        }

        private void UpdateMaxInfoObject()
        {
            UpdateCollectMultiplierType();
        }
        
        private bool IsMax()
        {
            return _state.CollectMultiplierType == CollectMultiplierType.Three;
        }

        public void OnDestroy()
        {
            // Detaches the handlers from both timers, from the base-info completion and from the
            // player checker. Each step is guarded, so a logic that was only partly set up can
            // still be destroyed.
            if(_addIncomeLogic != null)
                _addIncomeLogic.OnComplete -= AddIncome;
            
            if(_showTriggerObjectLogic != null)
                _showTriggerObjectLogic.OnComplete -= ShowIncomeTrigger;
            
            if(_startBaseInfoLogic != null)
                _startBaseInfoLogic.OnComplete -= CollectIncome;

            if (_data.PlayerChecker != null && _startBaseInfoLogic != null)
                _data.PlayerChecker.OnPlayerEnter -= _startBaseInfoLogic.TryStart;
        }
    }
}
