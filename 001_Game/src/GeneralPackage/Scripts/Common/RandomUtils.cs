using System.Collections.Generic;
using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    public static class RandomUtils
    {
        /// <summary>
        /// 1 or -1 with equal chance.
        /// </summary>
        public static float GetRandomSign()
        {
            return Random.value < 0.5f ? -1f : 1f;
        }

        /// <summary>
        /// Picks count different elements of the list at random, in random order.
        /// </summary>
        public static T[] GetRandomSelection<T>(List<T> list, int count)
        {
            List<T> pool = new List<T>(list);
            T[] selection = new T[count];

            for (int i = 0; i < count; i++)
            {
                int index = Random.Range(0, pool.Count);
                selection[i] = pool[index];
                pool.RemoveAt(index);
            }

            return selection;
        }
    }
}
