using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Scripts.Coroutine_;
using GeneralPackage.Scripts.Inventory;
using TMPro;
using UnityEngine;

namespace GeneralPackage.Scripts.UI.ResourceCounter
{
    /// <summary>
    /// Adds up counts per item and shows one "+sum" line per item. The sums stay visible for the
    /// longest visibility time among them after the last increase, then clear.
    /// </summary>
    public class ResourceCounterGroup
    {
        private readonly TMP_Text _text;
        private readonly List<ResourceCounterData> _datas = new List<ResourceCounterData>();

        private int _increaseCount;

        public ResourceCounterGroup(TMP_Text text)
        {
            _text = text;
        }

        /// <summary>
        /// For example, 5 coins and then 3 coins show "+8" for coins.
        /// </summary>
        public void Increase(List<ItemInstance> items)
        {
            foreach (var item in items)
            {
                var data = _datas.Find(d => d.itemAsset == item.ItemAsset);

                if (data == null)
                {
                    data = new ResourceCounterData { itemAsset = item.ItemAsset };
                    _datas.Add(data);
                }

                data.value += item.Count;
            }

            UpdateText();

            _increaseCount += 1;
            CoroutineController.Start(ClearAfterVisibility(_increaseCount, _datas.Max(d => d.timeVisibility)));
        }

        /// <summary>
        /// An item with a TextMeshPro sprite shows it after the sum, any other its id: "+8 coin".
        /// </summary>
        private void UpdateText()
        {
            var lines = _datas.Select(d => $"+{d.value} {GetIcon(d.itemAsset)}");
            _text.text = string.Join("\n", lines);
        }

        private static string GetIcon(ItemAsset itemAsset)
        {
            return string.IsNullOrEmpty(itemAsset.TextSpriteName) ? itemAsset.Id : itemAsset.GetIconString();
        }

        /// <summary>
        /// Clears only when no increase came during the wait, since a later increase waits anew.
        /// </summary>
        private IEnumerator ClearAfterVisibility(int increaseCount, float time)
        {
            yield return new WaitForSeconds(time);

            if (increaseCount != _increaseCount || _text == null)
                yield break;

            _datas.Clear();
            _text.text = string.Empty;
        }
    }
}
