using GeneralPackage;
using GeneralPackage.Scripts.Common;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MapManagerPackage.Scripts.Test
{
    public class DummyMapManagerInitializer : MonoBehaviour
    {
        /// <summary>
        /// A map scene started without the loading scene records itself as the current map.
        /// </summary>
        void Awake()
        {
            SaveManager.GameState.MapSwitchState.CurrentScene = SceneManager.GetActiveScene().name;
        }
    }
}
