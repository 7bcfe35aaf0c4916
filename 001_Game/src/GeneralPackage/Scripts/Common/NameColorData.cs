/*
 * Serializable pair that links one clone side to one colour.
 */
using System;
using Game.Scripts.Clone;
using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    [Serializable]
    public class NameColorData
    {
        public CloneSide Side;

        public Color Color;
    }
}
