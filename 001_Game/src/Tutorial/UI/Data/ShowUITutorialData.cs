/*
 * Content for one tutorial window page; Clear runs its OnClose callback, if one is set.
 */
using System;
using UnityEngine;

namespace Tutorial.UI.Data
{
    [Serializable]
    public class ShowUITutorialData
    {
        public string Text;
        public Sprite Sprite;
        public Action OnClose;

        public void Clear()
        {
            OnClose?.Invoke();
        }
    }
}
