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
