using MapManagerPackage.Scripts;
using GeneralPackage.Scripts.GameData;
using GeneralPackage.Scripts.SceneLoader;
using UnityEngine;
using UnityEngine.UI;

namespace MapManagerPackage.Scripts.UI
{
    public class LoseMapUI : MonoBehaviour
    {
        [SerializeField] Button _button;

        void Awake()
        {
        }

        void OnButtonClicked()
        {
        }

        void OnMapProgressTypeChanged(MapProgressType mapProgressType)
        {
        }

        void ReloadLevel()
        {
        }

        void OnDestroy()
        {
        }
    }
}
