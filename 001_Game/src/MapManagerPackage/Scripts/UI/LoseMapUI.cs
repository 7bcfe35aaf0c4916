using MapManagerPackage.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MapManagerPackage.Scripts.UI
{
    public class LoseMapUI : MonoBehaviour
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
            ReloadLevel();
        }

        /// <summary>
        /// Shown only once the map is lost.
        /// </summary>
        void OnMapProgressTypeChanged(MapProgressType mapProgressType)
        {
            gameObject.SetActive(mapProgressType == MapProgressType.Lose);
        }

        void ReloadLevel()
        {
            MapSwitchManager.Reload();
        }

        void OnDestroy()
        {
            _button.onClick.RemoveListener(OnButtonClicked);
            MapSwitchManager.OnMapProgressTypeChanged -= OnMapProgressTypeChanged;
        }
    }
}
