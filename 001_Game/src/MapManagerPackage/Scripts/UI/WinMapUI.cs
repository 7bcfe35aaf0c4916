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

        /// <summary>
        /// The next map is lost by the player's deaths on it alone; the scoreboards go on.
        /// </summary>
        void OnButtonClicked()
        {
            GeneralPackage.SaveManager.GameState.MatchState.PlayerDeaths = 0;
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
