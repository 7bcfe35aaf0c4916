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
