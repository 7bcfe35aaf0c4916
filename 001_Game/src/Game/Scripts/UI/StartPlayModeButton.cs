using Game.Scripts.Buildings;
using Game.Scripts.Effects;
using Game.Scripts.Registry;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI
{
    public class StartPlayModeButton : MonoBehaviour
    {
        [SerializeField] private Button _button;

        #region MonoBehaviour

        /// <summary>
        /// Moves to Play only after the player-selection coroutine has run its callback, not at
        /// the moment of the click.
        /// </summary>
        private void Awake()
        {
            _button.onClick.AddListener(() =>
            {
                StartCoroutine(PlayerSelection.Select(() => GameModeManager.StartPlay()));
            });
        }

        private void OnDestroy()
        {
            // Removes every listener on the button, including any that were added somewhere else.
            _button.onClick.RemoveAllListeners();
        }

        #endregion
    }
}
