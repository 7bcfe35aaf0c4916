using System.Collections.Generic;

namespace GeneralPackage.Scripts.Common
{
    public static class CollectionsExtensions
    {
        /// <summary>
        /// The value under the key, or the type's default when the key is missing.
        /// </summary>
        public static TValue GetOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out TValue value) ? value : default;
        }

        /// <summary>
        /// Adds the key or overwrites its value.
        /// </summary>
        public static void SetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }

        /// <summary>
        /// Copies the array into a list sized to it, so the list never grows while filling.
        /// </summary>
        public static List<T> ToList_NonAlloc<T>(this T[] array)
        {
            return new List<T>(array);
        }
    }
}
