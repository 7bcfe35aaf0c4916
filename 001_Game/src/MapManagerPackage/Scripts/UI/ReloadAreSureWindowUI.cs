/*
 * A yes/no window for restarting the current map. It starts hidden, either answer hides it, and
 * Yes calls MapSwitchManager.Reload.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MapManagerPackage.Scripts.UI
{
    public class ReloadAreSureWindowUI : MonoBehaviour
    {
        [SerializeField] Button _yesButton;
        [SerializeField] Button _noButton;

        void Awake()
        {
            _yesButton.onClick.AddListener(OnYesButtonClicked);
            _noButton.onClick.AddListener(OnNoButtonClicked);
            // The object must be active at scene start for Awake to add these listeners before it
            // hides itself.
            Show(false);
        }

        public void Show(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        void OnYesButtonClicked()
        {
            Show(false);
            MapSwitchManager.Reload();
        }

        void OnNoButtonClicked()
        {
            Show(false);
        }

        void OnDestroy()
        {
            _yesButton.onClick.RemoveListener(OnYesButtonClicked);
            _noButton.onClick.RemoveListener(OnNoButtonClicked);
        }
    }
}
