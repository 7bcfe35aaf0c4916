using System;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// Serializable text paired with a start position.
    /// </summary>
    [Serializable]
    public class MatchInfoData
    {
        public string Text;
        public Vector3 StartPosition;
    }
}
