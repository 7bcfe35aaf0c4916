/*
 * Button that asks GameModeManager to start Play mode when it is clicked.
 */
using Game.Scripts.Buildings;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI
{
    public class StartPlayModeButton : MonoBehaviour
    {
        [SerializeField] private Button _button;

        #region MonoBehaviour

        /// <summary>
        /// Moves to Play on click.
        /// </summary>
        private void Awake()
        {
            _button.onClick.AddListener(() =>
            {
                GameModeManager.StartPlay();
            });
        }

        private void OnDestroy()
        {
            // The listener added in Awake is a lambda and cannot be removed by reference, so all
            // listeners added from code are cleared.
            _button.onClick.RemoveAllListeners();
        }

        #endregion
    }
}
