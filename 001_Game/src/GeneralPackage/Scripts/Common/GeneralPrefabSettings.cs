/*
 * ScriptableObject, made from the Game menu, holding the resource counter canvas prefab, a general
 * health bar canvas, and separate health bar canvases for enemies, drones and bosses.
 */
using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    [CreateAssetMenu(fileName = "GeneralPrefabSettings", menuName = "Game/GeneralPrefabSettings")]
    public class GeneralPrefabSettings : ScriptableObject
    {
        public GameObject ResourceCounterCanvasPrefab;
        public GameObject HealthBarCanvasPrefab;
        public GameObject EnemyHealthBarCanvasPrefab;
        public GameObject DroneHealthBarCanvasPrefab;
        public GameObject BossHealthBarCanvasPrefab;
    }
}
