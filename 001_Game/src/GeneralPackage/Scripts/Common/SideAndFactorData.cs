/*
 * Serializable pair of a clone side and a float factor.
 */
using System;
using Game.Scripts.Clone;

namespace GeneralPackage.Scripts.Common
{
    [Serializable]
    public class SideAndFactorData
    {
        public CloneSide Side;

        public float Factor;
    }
}
