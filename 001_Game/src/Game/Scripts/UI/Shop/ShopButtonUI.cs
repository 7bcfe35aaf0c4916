/*
 * Button that switches the game to the Shop mode. It is visible only while the shop condition from
 * the purchase settings is ready, and that condition is re-checked on every one-second tick of the
 * statistics controller. Clicking the button also clears its notification marker.
 */
using Game.Scripts.Buildings;
using GeneralPackage.Scripts.Common;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.Shop
{
    public class ShopButtonUI : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private GameObject _notification;
        
        #region MonoBehaviour

        /// <summary>
        /// The button shows once the shop's show condition is met; the one-second update checks it
        /// again, so a button hidden at Awake appears once the condition holds.
        /// </summary>
        private void Awake()
        {
            _button.onClick.AddListener(OnButtonClicked);
            // The subscription lives on the controller, not on this object. Deactivating the
            // button therefore does not stop the per-second check, and that is how the button can
            // come back.
            Show(CanShowButton());
            
            StatisticController.Instance.EveryOneSecond += OnUpdateEveryOneSecond;
        }

        private bool CanShowButton()
        {
            return GeneralSettings.Instance.PurchaseSettings.ShowShopCondition.IsSafeReady();
        }

        private void Show(bool isActive)
        {
            // The active state changes only when it differs, so the per-second check does not call
            // SetActive on every tick.
            if (gameObject.activeSelf != isActive)
                gameObject.SetActive(isActive);
        }

        #endregion

        private void OnButtonClicked()
        {
            UpdateNotification(false);
            GameModeManager.StartMode(GameMode.Shop);
        }

        private void UpdateNotification(bool isShow)
        {
            // The notification marker is optional, and a null marker is skipped.
            if(_notification != null)
                _notification.SetActive(isShow);
        }

        private void OnUpdateEveryOneSecond()
        {
            Show(CanShowButton());
        }

        private void OnDestroy()
        {
            _button.onClick.RemoveListener(OnButtonClicked);
            // The controller instance may already be gone during teardown, and ?. skips the
            // removal in that case.
            StatisticController.Instance?.EveryOneSecond -= OnUpdateEveryOneSecond;
        }
    }
}
