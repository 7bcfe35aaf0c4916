/*
 * Simulated rewarded-video window with an OK button and a cancel button. Init binds the button
 * handlers, and SetContent stores the callbacks they run. Either button destroys the window and
 * then runs its own callback.
 */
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
            // Each listener is removed before it is added, so repeated Init calls leave one
            // handler per button.
            _okButton.onClick.RemoveListener(OnOkButtonClick);
            _okButton.onClick.AddListener(OnOkButtonClick);
            _cancelButton.onClick.RemoveListener(OnCancelButtonClick);
            _cancelButton.onClick.AddListener(OnCancelButtonClick);
        }
        
        public void SetContent(Action okCallback, Action cancelCallBack)
        {
            _onOkButtonClick = okCallback;
            _onCancelButtonClick = cancelCallBack;
        }
        
        
        public void Close()
        {
            Destroy(gameObject);
        }
        
        
        
        private void OnOkButtonClick()
        {
            // Unity delays Destroy until the end of the frame, so the callback below still runs
            // while the window exists.
            Destroy(gameObject);
            
            // SetContent must have been called before a click, because this invokes the stored
            // delegate directly.
            _onOkButtonClick.Invoke();
        }
        
        private void OnCancelButtonClick()
        {
            Destroy(gameObject);
            
            _onCancelButtonClick.Invoke();
        }
    }
}
