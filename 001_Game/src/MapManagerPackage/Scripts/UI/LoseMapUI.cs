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

        /// <summary>
        /// A retry is a new match: the deaths that lost the map are cleared with the other tallies.
        /// </summary>
        void ReloadLevel()
        {
            GeneralPackage.SaveManager.GameState.MatchState.ClearRewards();
            MapSwitchManager.Reload();
        }

        void OnDestroy()
        {
            _button.onClick.RemoveListener(OnButtonClicked);
            MapSwitchManager.OnMapProgressTypeChanged -= OnMapProgressTypeChanged;
        }
    }
}
