/*
 * A button that opens the reload confirmation window instead of reloading at once. It listens to
 * MapSwitchManager and hides itself outside Play.
 */
using MapManagerPackage.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MapManagerPackage.Scripts.UI
{
    public class ReloadMapButtonUI : MonoBehaviour
    {
        [SerializeField] Button _button;
        [SerializeField] ReloadAreSureWindowUI _windowUI;

        void Awake()
        {
            _button.onClick.AddListener(OnButtonClicked);
            MapSwitchManager.OnMapProgressTypeChanged += OnMapProgressTypeChanged;
            // Applies the current state at once, because the progress may have changed before this
            // object woke.
            OnMapProgressTypeChanged(MapSwitchManager.MapProgressType);
        }

        void OnButtonClicked()
        {
            _windowUI.Show(true);
        }

        /// <summary>
        /// The map can be reloaded only while it is played.
        /// </summary>
        void OnMapProgressTypeChanged(MapProgressType mapProgressType)
        {
            gameObject.SetActive(mapProgressType == MapProgressType.Play);
        }

        void OnDestroy()
        {
            _button.onClick.RemoveListener(OnButtonClicked);
            // Unsubscribing from the static event stops calls to this object after it is
            // destroyed.
            MapSwitchManager.OnMapProgressTypeChanged -= OnMapProgressTypeChanged;
        }
    }
}
