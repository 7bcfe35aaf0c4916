using System;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralPackage.Scripts.Ads.UI
{
    public class FakeRewardedVideoUI : MonoBehaviour
    {

        [SerializeField] private Button _okButton;
        
        [SerializeField] private Button _cancelButton;

        private Action _onOkButtonClick;
        private Action _onCancelButtonClick;


        public void Init()
        {
            
        }
        
        public void SetContent(Action okCallback, Action cancelCallBack)
        {
            _onOkButtonClick = okCallback;
            _onCancelButtonClick = cancelCallBack;
        }
        
        
        public void Close()
        {
            AGame.Instance.PopupManager.ClosePopUp(this.transform);
        }
        
        
        
        private void OnOkButtonClick()
        {
            // The popup is closed before the callback runs, so a callback that opens another popup
            // does so after this one is gone.
            AGame.Instance.PopupManager.ClosePopUp(this.transform);
            
            // The callback is invoked without a null check, so SetContent must run before either
            // button can be pressed.
            _onOkButtonClick.Invoke();
        }
        
        private void OnCancelButtonClick()
        {
            AGame.Instance.PopupManager.ClosePopUp(this.transform);
            
            _onCancelButtonClick.Invoke();
        }
    }
}
