using System;
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Buildings.Main.Scripts;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.Pool
{
    /// <summary>
    /// The one pool hub: a Container per prefab, prefabs picked by PoolObjectTyping as set in the
    /// scene, and effects. Made on first use when the scene has none.
    /// </summary>
    public class PoolController : MonoBehaviour
    {
        [Serializable]
        private class TypedPrefab
        {
            public PoolObjectTyping Type;
            public GameObject Prefab;
        }

        [SerializeField] private List<TypedPrefab> _typedPrefabs = new List<TypedPrefab>();

        private static PoolController _instance;

        private readonly Dictionary<Component, object> _containers = new Dictionary<Component, object>();

        public static PoolController Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GameObject(nameof(PoolController)).AddComponent<PoolController>();

                return _instance;
            }
        }

        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// The container for this prefab, made on the first request.
        /// </summary>
        public static Container<T> GetByGameObject<T>(T prefab) where T : Component
        {
            return Instance.GetContainer(prefab);
        }

        /// <summary>
        /// Instances in use, from every container of type TContainer, that are of itemType.
        /// </summary>
        public static IEnumerable<TItem> GetByType<TContainer, TItem>(Type itemType)
            where TContainer : Container<TItem>
            where TItem : Component
        {
            return Instance._containers.Values
                .OfType<TContainer>()
                .SelectMany(container => container.ActiveItems)
                .Where(itemType.IsInstanceOfType)
                .ToList();
        }

        public GameObject Spawn(PoolObjectTyping type)
        {
            return GetContainer(GetPrefab(type).transform).GetValue().gameObject;
        }

        /// <summary>
        /// Hands a spawned object back for reuse; it keeps its current parent.
        /// </summary>
        public void Destroy(PoolObjectTyping type, GameObject spawnedObject)
        {
            GetContainer(GetPrefab(type).transform).SetObject(spawnedObject.transform);
        }

        /// <summary>
        /// Places the data's effect at the position; an effect goes back to the pool by
        /// deactivating itself when it ends.
        /// </summary>
        public void CreateEffectByPosition(Vector3 position, CustomEffectData effectData)
        {
            var effect = GetContainer(effectData.Effect).GetValue();
            effect.transform.position = position;
        }

        private Container<T> GetContainer<T>(T prefab) where T : Component
        {
            if (!_containers.TryGetValue(prefab, out object container))
            {
                container = new Container<T>(prefab, transform);
                _containers.Add(prefab, container);
            }

            return (Container<T>)container;
        }

        private GameObject GetPrefab(PoolObjectTyping type)
        {
            return _typedPrefabs.First(typedPrefab => typedPrefab.Type == type).Prefab;
        }
    }
}
