using System;
using System.Collections.Generic;

namespace GeneralPackage.Scripts.Common
{
    /// <summary>
    /// Loop helpers over collections.
    /// </summary>
    public static class HardCoreMathHelper
    {
        /// <summary>
        /// Calls action for every item in order.
        /// </summary>
        public static void ForEachItem<T>(IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        /// <summary>
        /// Calls action for every item in order with the item's index.
        /// </summary>
        public static void ForEachItem<T>(IEnumerable<T> items, Action<T, int> action)
        {
            int index = 0;

            foreach (var item in items)
                action(item, index++);
        }
    }
}
