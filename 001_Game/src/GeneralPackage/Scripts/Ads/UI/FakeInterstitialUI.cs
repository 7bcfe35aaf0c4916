using System;
using System.Collections;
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
            _closeButton.onClick.RemoveListener(OnCloseButtonClick);
            _closeButton.onClick.AddListener(OnCloseButtonClick);
        }
        
        public void SetContent(Action onClose)
        {
            // Invoked once, when ShowForSeconds or the close button closes the window.
            _onClose = onClose;
        }

        /// <summary>
        /// Keeps the window open for the given real-time seconds, then closes it and runs onClose.
        /// </summary>
        public void ShowForSeconds(float seconds, Action onClose)
        {
            SetContent(onClose);
            gameObject.SetActive(true);
            StartCoroutine(CloseAfterSeconds(seconds));
        }

        private IEnumerator CloseAfterSeconds(float seconds)
        {
            yield return new WaitForSecondsRealtime(seconds);

            var onClose = _onClose;
            _onClose = null;
            Close();
            onClose?.Invoke();
        }
        
        
        public void Close()
        {
            Destroy(gameObject);
        }
        
        
        private void OnCloseButtonClick()
        {
            // Closing early ends the ad as its time running out does.
            var onClose = _onClose;
            _onClose = null;
            Destroy(gameObject);
            onClose?.Invoke();
        }
    }
}
