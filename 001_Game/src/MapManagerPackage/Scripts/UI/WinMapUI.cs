using MapManagerPackage.Scripts;
using GeneralPackage.Scripts.GameData;
using GeneralPackage.Scripts.SceneLoader;
using UnityEngine;
using UnityEngine.UI;

namespace MapManagerPackage.Scripts.UI
{
    public class WinMapUI : MonoBehaviour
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

        void OnDestroy()
        {
        }
    }
}
