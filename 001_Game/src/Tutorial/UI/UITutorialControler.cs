/*
 * Scene access point to the tutorial window; the first instance to wake sets the static Instance,
 * and later ones leave it unchanged.
 */
using UnityEngine;

namespace Tutorial.UI
{
    public class UITutorialControler : MonoBehaviour
    {
        public static UITutorialControler Instance;

        [SerializeField] private UITutorialWindow _uiTutorialWindow;

        public UITutorialWindow UITutorialWindow => _uiTutorialWindow;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }
    }
}
