/*
 * Component pairing an inspector-set WaterPropertyBlockSetter with a read-only WaterPropertyBlock
 * property.
 */
using UnityEngine;

namespace Assets.Scripts.Water
{
    public class WaterArea : MonoBehaviour
    {
        [SerializeField]
        private WaterPropertyBlockSetter waterProperties;
        public MaterialPropertyBlock WaterPropertyBlock => null;
    }
}
