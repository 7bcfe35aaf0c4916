/*
 * Puts the text passed to Init onto a serialized TextMeshPro label.
 */
using TMPro;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public class UnderCloneText : MonoBehaviour
    {
        [SerializeField] private TextMeshPro _text;

        public void Init(string text)
        {
            _text.text = text;
        }
    }
}
