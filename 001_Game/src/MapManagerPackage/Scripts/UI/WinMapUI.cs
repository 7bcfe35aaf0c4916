using MapManagerPackage.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MapManagerPackage.Scripts.UI
{
    public class WinMapUI : MonoBehaviour
    {
        [SerializeField] Button _button;

        void Awake()
        {
            _button.onClick.AddListener(OnButtonClicked);
            MapSwitchManager.OnMapProgressTypeChanged += OnMapProgressTypeChanged;
            OnMapProgressTypeChanged(MapSwitchManager.MapProgressType);
        }

        void OnButtonClicked()
        {
            MapSwitchManager.LoadNextMap();
        }

        /// <summary>
        /// Shown only once the map is won.
        /// </summary>
        void OnMapProgressTypeChanged(MapProgressType mapProgressType)
        {
            gameObject.SetActive(mapProgressType == MapProgressType.Win);
        }

        void OnDestroy()
        {
            _button.onClick.RemoveListener(OnButtonClicked);
            MapSwitchManager.OnMapProgressTypeChanged -= OnMapProgressTypeChanged;
        }
    }
}
