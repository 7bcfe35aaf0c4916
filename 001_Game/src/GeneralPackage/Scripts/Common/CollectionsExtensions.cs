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

        /// <summary>
        /// The first value of the list; false when it is empty.
        /// </summary>
        public static bool TryFirst<T>(this LinkedList<T> list, out T value)
        {
            value = list.First != null ? list.First.Value : default;
            return list.First != null;
        }

        /// <summary>
        /// The last value of the list; false when it is empty.
        /// </summary>
        public static bool TryGetLast<T>(this LinkedList<T> list, out T value)
        {
            value = list.Last != null ? list.Last.Value : default;
            return list.Last != null;
        }
    }
}
