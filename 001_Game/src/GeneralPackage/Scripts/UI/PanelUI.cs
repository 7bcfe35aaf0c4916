/*
 * UI text panel that writes text behind a fixed inspector-set prefix and can recolor it, for
 * callers working through ISetText and ISetTextColor.
 */
using UnityEngine;
namespace GeneralPackage.Scripts.UI
{
    public class PanelUI : ActivateView, ISetText, ISetTextColor
    {
        [SerializeField] private TMPro.TextMeshProUGUI _text;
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
