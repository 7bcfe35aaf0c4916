using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace GeneralPackage.Scripts.Common.WeightRandom
{
    /// <summary>
    /// Picks elements at random in proportion to their weights; an element with a weight of 0 or
    /// less is never picked.
    /// </summary>
    public class WeightRandom<T>
    {
        private readonly List<T> _elements = new List<T>();
        private readonly List<float> _weights = new List<float>();

        public void AddElementsRange(IEnumerable<T> elements, Func<T, float> getWeight)
        {
            foreach (T element in elements)
            {
                _elements.Add(element);
                _weights.Add(getWeight(element));
            }
        }

        /// <summary>
        /// Up to count different elements, each drawn from the ones not drawn yet; fewer when
        /// fewer have a weight, none for an empty set.
        /// </summary>
        public T[] GetRandomElements(int count)
        {
            var elements = new List<T>(_elements);
            var weights = new List<float>(_weights);
            var result = new List<T>();

            while (result.Count < count)
            {
                int index = GetRandomIndex(weights);

                if (index < 0)
                    break;

                result.Add(elements[index]);
                elements.RemoveAt(index);
                weights.RemoveAt(index);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Returns -1 when no weight is above 0.
        /// </summary>
        private static int GetRandomIndex(List<float> weights)
        {
            float totalWeight = 0;

            foreach (float weight in weights)
            {
                if (weight > 0)
                    totalWeight += weight;
            }

            if (totalWeight <= 0)
                return -1;

            float roll = Random.value * totalWeight;
            int lastIndex = -1;

            for (int i = 0; i < weights.Count; i++)
            {
                if (weights[i] <= 0)
                    continue;

                lastIndex = i;
                roll -= weights[i];

                if (roll < 0)
                    return i;
            }

            // A roll of exactly the total falls on the last weighted element.
            return lastIndex;
        }
    }
}
