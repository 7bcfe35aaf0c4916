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
    }
}
