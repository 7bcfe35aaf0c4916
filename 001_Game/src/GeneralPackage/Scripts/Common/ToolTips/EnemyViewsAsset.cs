using System.Collections.Generic;
using Game.Scripts.Clone;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// Holds enemy view entries, a separate list of avatar sprites, and the sides that get them.
    /// </summary>
    [CreateAssetMenu(fileName = "EnemyViewsAsset", menuName = "Game/EnemyViewsAsset")]
    public class EnemyViewsAsset : ScriptableObject
    {
        public List<EnemyViewData> Views;

        public List<Sprite> AvatarIcons;

        public List<CloneSide> Sides;
    }
}
