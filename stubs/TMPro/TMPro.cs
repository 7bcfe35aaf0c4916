// Stand-in for TextMesh Pro: text components that hold their text; the start's look command reads them.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        private string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public float fontSize { get; set; } = 36;
        public float alpha { get => color.a; set => color = new Color(color.r, color.g, color.b, value); }
        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        private string _text = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public OnChangeEvent onEndEdit { get; set; } = new OnChangeEvent();
        public string text
        {
            get => _text;
            set
            {
                if (_text == value) return;
                _text = value ?? "";
                onValueChanged.Invoke(_text);
            }
        }
    }
}
