/*
 * Settings panel with close, privacy-policy and restore-purchases buttons. The buttons are wired
 * in Awake and unwired in OnDestroy, and the panel follows game-mode changes so it closes outside
 * the modes where settings apply.
 */
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Purchases;
using GeneralPackage.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI
{
    public class SettingsUI : ActivateView
    {
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _privacyPolicyButton;
        [SerializeField] private Button _restorePurchasesButton;

        #region MonoBehaviour

        /// <summary>
        /// The restore button asks the purchase manager to restore earlier purchases.
        /// </summary>
        private void Awake()
        {
            // Close only hides the panel.
            _closeButton.onClick.AddListener(Close);
            _privacyPolicyButton.onClick.AddListener(OnPrivacyPolicyClicked);
            _restorePurchasesButton.onClick.AddListener(PurchaseManager.RestorePurchases);
            
            // Subscribed in Awake, so mode changes reach the panel even while it is hidden.
            Buildings.GameModeManager.OnModeUpdated += OnModeUpdated;
        }

        #endregion

        /// <summary>
        /// The panel stays open in Play, FullPause and Start and hides itself on any other mode
        /// change.
        /// </summary>
        private void OnModeUpdated(Buildings.GameMode mode)
        {
            // The listed modes return early. Falling out of the switch means the mode is none of
            // them.
            switch(mode)
            {
                case Buildings.GameMode.Play:
                case Buildings.GameMode.FullPause:
                case Buildings.GameMode.Start:
                    return;
            }
            
            Hide();
        }

        private void Close()
        {
            Hide();
        }

        private void OnPrivacyPolicyClicked()
        {
            // Opens the URL from the general settings with the platform's default handler.
            Application.OpenURL(GeneralSettings.Instance.PrivacyPolicyUrl);
        }

        private void OnDestroy()
        {
            _closeButton.onClick.RemoveListener(Close);
            _privacyPolicyButton.onClick.RemoveListener(OnPrivacyPolicyClicked);
            // A static method group converts to equal delegates each time, so this removes the
            // listener that Awake added.
            _restorePurchasesButton.onClick.RemoveListener(PurchaseManager.RestorePurchases);
            
            Buildings.GameModeManager.OnModeUpdated -= OnModeUpdated;
        }
    }
}
