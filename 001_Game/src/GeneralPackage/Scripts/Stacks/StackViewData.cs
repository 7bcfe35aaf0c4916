/*
 * Serializable view object with a show count and an optional default scale.
 */
using System;
using UnityEngine;

namespace GeneralPackage.Scripts.Stacks
{
    [Serializable]
    public class StackViewData
    {
        public GameObject View;
        public int ShowCount;

        private Vector3? _defaultScale;

        public Vector3? DefaultScale;
    }
}
