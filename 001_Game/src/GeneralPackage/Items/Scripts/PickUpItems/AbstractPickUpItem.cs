/*
 * Drives a dropped reward item from spawn to collection. On Awake it gets a horizontal push, and
 * once inited with a reward it waits out the data's pick-up delay in Update. Pick-up starts only
 * when the item is inited, the delay has ended, a collector is set and no pick-up is already
 * running. The movement then carries it to the collector's pick-up point. After that the state is
 * marked collected, the reward is given and shown by the collector, and the item destroys itself,
 * raising OnDestroy first.
 */
using System;
using System.Collections.Generic;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    public partial class AbstractPickUpItem : MonoBehaviour
    {
        [SerializeField] private PickUpItemData _data;
        [SerializeField] private PickUpItemMovement _pickUpItemMovement;
        [SerializeField] private List<GameObject> _hideDuringMovementObjects;
        private PickUpCollector _collector;
        private bool _isDuringPickUp;
        private bool _isInit;
        private bool _isDelayEnded;
        private RewardData _rewardData;
        private PickUpItemState _state;
        private WaitTimeLogic _delayLogic;

        public Action<AbstractPickUpItem> OnDestroy;
        public PickUpItemMovement Movement => _pickUpItemMovement;
        public bool IsDelayEnded => _isDelayEnded;

        private void Awake()
        {
            // Both x and z come from GetRandomSign and y is zero, so the push stays on the
            // horizontal plane.
            _pickUpItemMovement.Launch(new Vector3(RandomUtils.GetRandomSign(), 0, RandomUtils.GetRandomSign()));
        }

        /// <summary>
        /// An item placed in the scene gives the reward of its data, unless something inits it.
        /// </summary>
        private void Start()
        {
            if (_data.IsInitManually == false)
                TryInit(_data.RewardData);
        }

        public void TryInit(RewardData rewardData)
        {
            // The reward is stored even on a repeated call. A later TryInit replaces the reward,
            // while the save state and delay logic stay from the first call.
            _rewardData = rewardData;

            if (_isInit)
            {
                return;
            }

            _isInit = true;
            // State is keyed by the item data's save id, so all items sharing one data share one
            // saved state.
            _state = SaveManager.GameState.PickUpItemsState.TryGetOrCreateNew(_data.SaveId);
            _delayLogic = new WaitTimeLogic(_data.PickUpDelay, EndDelay);

            // A saved item collected once is gone for good.
            if (_data.IsNeedSave && _state.IsCollected)
            {
                Destroy(gameObject);
                return;
            }

            TryStartPickUp();
        }

        private void Update()
        {
            // The delay timer runs only after init. It stops once the delay has ended or a pick-up
            // has begun.
            if (_isInit && _isDelayEnded == false && _isDuringPickUp == false)
            {
                _delayLogic.TryUpdate();
            }
        }

        private void EndDelay()
        {
            _isDelayEnded = true;
            TryStartPickUp();
        }

        public void SetCollector(PickUpCollector collector)
        {
            _collector = collector;
            // The collector shows the reward's items as soon as it is set, before any pick-up
            // starts.
            _collector.UpdateView(_rewardData.Items);
            TryStartPickUp();
        }

        public void ClearCollector(PickUpCollector collector)
        {
            _collector = null;
        }

        public void Destroy()
        {
            OnDestroy?.Invoke(this);
            Destroy(gameObject);
        }

        private void OnMoveToCollectorEnded()
        {
            // The flag is set on every collection, but on later loads it destroys the item only
            // when the data needs saving.
            _state.IsCollected = true;
            RewardManager.TryGiveReward(_rewardData, new ContextRewardItemData { Collector = _collector });
            _collector.Collect(_rewardData);
            Destroy();
        }

        private void TryStartPickUp()
        {
            // Items are picked up once the tutorial is over.
            if (SaveManager.GameState.TutorialState.IsTutorial)
            {
                return;
            }

            // Any missing condition stops here. The collider is switched back on unless a pick-up
            // is running.
            if (_isInit == false || _isDelayEnded == false || _collector == null || _isDuringPickUp)
            {
                if (_isDuringPickUp == false)
                {
                    _pickUpItemMovement.SetActive(true);
                }

                return;
            
            } 

            // The flag is set before the move starts, so later collector or delay events return
            // early instead of starting a second move.
            _isDuringPickUp = true;
            _pickUpItemMovement.MoveToCollector(_collector.PickUpPoint.position, OnMoveToCollectorEnded);
            // The listed objects stay off for the whole flight, since the item is destroyed on
            // arrival.
            _hideDuringMovementObjects.ForEach(o => o.SetActive(false));
        }

        private void EndPickUp()
        {
            _isDuringPickUp = false;
            _pickUpItemMovement.SetActive(true);
            _hideDuringMovementObjects.ForEach(o => o.SetActive(true));
        }
    }
}
