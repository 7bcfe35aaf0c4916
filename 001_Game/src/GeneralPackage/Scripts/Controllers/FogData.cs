using System;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Fog settings with an active flag, colour, and start and end values.
    /// </summary>
    [Serializable]
    public class FogData
    {
        public bool IsActive;
        public float Start;
        public float End;
        public Color Color;
    }
}
