using System;
using System.Collections.Generic;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// One feed entry: its text, the short sprite line, the items given, and a start position.
    /// </summary>
    [Serializable]
    public class MatchInfoData
    {
        public string Text;
        public Vector3 StartPosition;
        /// <summary>
        /// Short form of the text with sprite tags, e.g. "killer &lt;sprite=0&gt; victim".
        /// </summary>
        public string SpriteText;
        public bool HasItems;
        public List<ItemInstance> Items;

        public void SetText(string text) => Text = text;

        public void SetSpriteText(string spriteText) => SpriteText = spriteText;

        public void SetHasItems(bool hasItems) => HasItems = hasItems;

        public void SetItemInstance(List<ItemInstance> items) => Items = items;
    }
}
