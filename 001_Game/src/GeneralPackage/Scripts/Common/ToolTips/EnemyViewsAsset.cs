using System.Collections.Generic;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// Holds enemy view entries and a separate list of avatar sprites.
    /// </summary>
    [CreateAssetMenu(fileName = "EnemyViewsAsset", menuName = "Game/EnemyViewsAsset")]
    public class EnemyViewsAsset : ScriptableObject
    {
        public List<EnemyViewData> Views;

        public List<Sprite> AvatarIcons;
    }
}
