/*
 * Editor-creatable asset naming a map's scene and its win and lose conditions.
 */
using System.Collections.Generic;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace MapManagerPackage.Scripts
{
    [CreateAssetMenu(fileName = "MapAsset", menuName = "Game/MapAsset")]
    public class MapAsset : ScriptableObject
    {
        public string SceneName;
        /// <summary>
        /// SerializeReference keeps each element's concrete ConditionData subclass when saved.
        /// </summary>
        [SerializeReference] public List<ConditionData> WinConditions;
        [SerializeReference] public List<ConditionData> LoseConditions;
    }
}
