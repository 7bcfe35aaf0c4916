/*
 * Runs a buff station. A wait timer counts down, and when it ends and the owner's check passes,
 * the buff is bought for the current cost from the inventory and the wait starts again. An ad
 * button offers the buff for free while it is already owned and no wait runs. Init must be called
 * before DoUpdate, which drives both the timer and the ad button each frame.
 */
using System;
using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class BuyBuffLogic
    {
        private WaitTimeLogic _startLogic;
        private AdsButtonLogic _adsButtonLogic;
        
        private BuffAsset _buffAsset;
        private float _startBuffTime;
        
        private PlayerChecker _playerChecker;
        private IGetUnlocked _getUnlocked;
        private Func<bool> _canStartBuyBuff;
        private ChangeCostLogic _changeCostLogic;
        private StartBaseInfoLogic _startBaseInfoLogic;
        
        public void Init(WaitTimeLogic startLogic, BuffAsset buffAsset, float startBuffTime, 
            PlayerChecker playerChecker, IGetUnlocked getUnlocked, Func<bool> canStartBuyBuff,
            ChangeCostLogic changeCostLogic, PlayerChecker adsPlayerChecker, Transform adsButtonDummy,
            StartBaseInfoLogic startBaseInfoLogic, Sprite baseInfoIcon, string placement)
        {
            _startLogic = startLogic;
            _buffAsset = buffAsset;
            _startBuffTime = startBuffTime;
            _playerChecker = playerChecker;
            _getUnlocked = getUnlocked;
            _canStartBuyBuff = canStartBuyBuff;
            _changeCostLogic = changeCostLogic;
            _startBaseInfoLogic = startBaseInfoLogic;

            // The ad button follows the dummy; watching the ad buys the buff for free.
            RVButton adsButton = UIFactory.Instance.CreateAdsButton(adsButtonDummy, out _);
            _adsButtonLogic = new AdsButtonLogic();
            // The ad reward calls ForceBuy, which skips the cost and does not restart the wait.
            _adsButtonLogic.Init(adsButton, () => BuyManager.ForceBuy(_buffAsset), adsPlayerChecker,
                CanShowAdsButton, placement, placement, _buffAsset.Id, 0);

            // Base info is optional: a null logic skips it, as CloneBuffBuilding does.
            _startBaseInfoLogic?.Init(new BaseInfoData { Icon = baseInfoIcon, CanShow = CanShowBaseInfo });
        }

        public void DoUpdate(float deltaTime)
        {
            TryUpdateStartBuff(deltaTime);
            
            _adsButtonLogic.DoUpdate(deltaTime);
        }
        
        private void TryUpdateStartBuff(float deltaTime)
        {
            // Nothing happens until the start logic reports its time is up, and the owner's check
            // is asked only then.
            if (!_startLogic.TryDecrementTime(deltaTime))
                return;
            
            if (!_canStartBuyBuff())
                return;
            
            StartBuff();
        }
        
        private bool CanClearStartByLock()
        {
            return !_getUnlocked.GetIsUnlocked;
        }
        
        private bool CanClearStartByBuff()
        {
            return BuyManager.CanBuy(_buffAsset);
        }

        private bool CanClearStartByPlayerChecker()
        {
            return !_playerChecker.HasPlayer();
        }

        private void StartBuff()
        {
            // A failed buy, such as one with too few items, returns without restarting the wait.
            if (!BuyManager.TryBuy(_buffAsset, _changeCostLogic))
                return;
            
            RestartStartLogic();
        }
        
        private void RestartStartLogic()
        {
            // The three checks passed along return true when the building is locked, when the buff
            // has no saved state, and when no player is present.
            _startLogic.Start(_startBuffTime, CanClearStartByLock, 
                CanClearStartByBuff, CanClearStartByPlayerChecker);
        }
        
        private void ForceStartBuff()
        {
            BuyManager.ForceBuy(_buffAsset);
            
            RestartStartLogic();
        }

        private bool CanShowAdsButton()
        {
            // BuyManager.CanBuy is false while the buff's saved state exists, so the button shows
            // only for an owned buff with no wait running.
            return !BuyManager.CanBuy(_buffAsset) && !_startLogic.IsDuringWait;
        }

        private bool CanShowBaseInfo()
        {
            return CanShowAdsButton();
        }
    }
}
