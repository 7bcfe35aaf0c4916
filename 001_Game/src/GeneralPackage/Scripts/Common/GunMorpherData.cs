/*
 * Serializable pair of a GunMorpher reference and a float time.
 */
using System;

namespace GeneralPackage.Scripts.Common
{
    [Serializable]
    public class GunMorpherData
    {
        public GunMorpher GunMorpher;

        public float Time;
    }
}
