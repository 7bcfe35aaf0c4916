using System;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI
{
    /// <summary>
    /// The scene's popups: the unlock popup asks the player to confirm before something starts.
    /// </summary>
    public class SceneCanvasManager : Singleton<SceneCanvasManager>
    {
        [SerializeField] private GameObject _unlockPopup;
        [SerializeField] private Button _confirmButton;
        [SerializeField] private Button _cancelButton;

        /// <summary>
        /// Opens the unlock popup; its buttons close it and run the matching action.
        /// </summary>
        public void UnlockPopupAction(Action onConfirm, Action onCancel)
        {
            _confirmButton.onClick.RemoveAllListeners();
            _cancelButton.onClick.RemoveAllListeners();
            _confirmButton.onClick.AddListener(() => Close(onConfirm));
            _cancelButton.onClick.AddListener(() => Close(onCancel));
            _unlockPopup.SetActive(true);
        }

        private void Close(Action action)
        {
            _unlockPopup.SetActive(false);
            action?.Invoke();
        }
    }
}
