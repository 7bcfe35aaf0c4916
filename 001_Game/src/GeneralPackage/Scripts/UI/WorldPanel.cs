/*
 * World-space counterpart of PanelUI, with the same prefixed text and color setters, writing to a
 * TextMeshPro in the scene.
 */
using UnityEngine;
namespace GeneralPackage.Scripts.UI
{
    public class WorldPanel : ActivateView, ISetText, ISetTextColor
    {
        [SerializeField] private TMPro.TextMeshPro _text;
        [SerializeField] private string _textPrefix;

        public void SetText(string text)
        {
            _text.text = $"{_textPrefix}{text}";
        }

        public void SetTextColor(Color color)
        {
            _text.color = color;
        }
    }
}
