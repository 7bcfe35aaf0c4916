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
        }

        /// <summary>
        /// Pass true to open the window and false to close it.
        /// </summary>
        public void Show(bool isActive)
        {
        }

        void OnYesButtonClicked()
        {
        }

        void OnNoButtonClicked()
        {
        }

        void OnDestroy()
        {
        }
    }
}
