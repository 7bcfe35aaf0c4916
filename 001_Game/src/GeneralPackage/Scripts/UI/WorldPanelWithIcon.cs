/*
 * Adds a sprite icon to the world panel; SetIconVisibility toggles only the renderer and keeps the
 * sprite assigned.
 */
using UnityEngine;
namespace GeneralPackage.Scripts.UI
{
    public class WorldPanelWithIcon : WorldPanel, ISetIcon
    {
        [SerializeField] private SpriteRenderer _icon;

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
