using System.Collections.Generic;
using Game.Scripts.Quests;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Project configuration that needs no localization: the quest chain in the order it is played.
    /// </summary>
    [CreateAssetMenu(fileName = "ProjectConfig", menuName = "Game/ProjectConfig")]
    public class ProjectConfigAsset : ScriptableObject
    {
        public List<QuestAsset> QuestAssets;
    }
}
