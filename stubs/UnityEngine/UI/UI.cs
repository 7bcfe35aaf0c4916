// Stand-in for UnityEngine.UI: graphics hold their values; a button's click is raised by the start's tap command or a test.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; set; }
        public bool raycastTarget { get; set; } = true;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>What a tap on the screen does: clicks if the button can take it.</summary>
        public bool Tap()
        {
            if (!interactable || !isActiveAndEnabled) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class ScrollRect : Behaviour
    {
    }

    /// <summary>Unity's layout system: the stand-in places no UI, so a rebuild has nothing to do.</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public class Mask : Behaviour { }
}
