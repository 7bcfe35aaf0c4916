/*
 * Adds an icon image to the text panel: its sprite can be swapped, and its display can be toggled
 * while the sprite stays assigned.
 */
using UnityEngine;
using UnityEngine.UI;
namespace GeneralPackage.Scripts.UI
{
    public class PanelWithIconUI : PanelUI, ISetIcon
    {
        [SerializeField] private Image _icon;

        public void SetIcon(Sprite sprite)
        {
            _icon.sprite = sprite;
        }

        public void SetIconVisibility(bool isVisible)
        {
            _icon.enabled = isVisible;
        }
    }
}
