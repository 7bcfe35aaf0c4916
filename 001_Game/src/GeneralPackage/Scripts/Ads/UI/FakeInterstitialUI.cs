using System;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralPackage.Scripts.Ads.UI
{
    public class FakeInterstitialUI : MonoBehaviour
    {

        [SerializeField] private Button _closeButton;

        private Action _onClose;


        public void Init()
        {
            
        }
        
        public void SetContent(Action onClose)
        {
            // The stored callback is not invoked anywhere in this class.
            _onClose = onClose;
        }
        
        
        public void Close()
        {
            AGame.Instance.PopupManager.ClosePopUp(transform);
        }
        
        
        private void OnCloseButtonClick()
        {
            AGame.Instance.PopupManager.ClosePopUp(transform);
        }
    }
}
