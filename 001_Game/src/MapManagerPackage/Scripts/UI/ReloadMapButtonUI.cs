using MapManagerPackage.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MapManagerPackage.Scripts.UI
{
    public class ReloadMapButtonUI : MonoBehaviour
    {
        [SerializeField] Button _button;
        /// <summary>
        /// The window's Show takes a flag, so the same call both opens and closes it.
        /// </summary>
        [SerializeField] ReloadAreSureWindowUI _windowUI;

        void Awake()
        {
        }

        void OnButtonClicked()
        {
        }

        void OnMapProgressTypeChanged(MapProgressType mapProgressType)
        {
        }

        void OnDestroy()
        {
        }
    }
}
