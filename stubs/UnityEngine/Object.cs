// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private readonly int _id = ++_nextId;
        private string _name;
        internal bool _destroyed;

        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => _id;
        public override string ToString() => $"{name} ({GetType().Name})";

        /// <summary>Like Unity's: a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed, bNull = b is null || b._destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && this == null;
        public override int GetHashCode() => _id;

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, null, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Cloner.Instantiate(original, parent, null, null, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Instantiate(original, null, position, rotation, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Cloner.Instantiate(original, parent, position, rotation, true);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // For a child object this marks its root. Unity accepts only root objects, or
            // components on them, and warns otherwise.
            if (go != null) go.transform.root.gameObject._dontDestroyOnLoad = true;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectOfType<T>(false);
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => Host.Find<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Host.Find<T>(false).ToArray();
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => Host.Find<T>(includeInactive).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        /// <summary>A prefab: a template outside every scene that never runs.</summary>
        internal bool _isAsset;
        internal bool _dontDestroyOnLoad;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Array.Empty<Type>()) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _isAsset = Host.BuildingAsset;
            Attach(new Transform());
            Host.Register(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => (Transform)_components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => !_destroyed && !_isAsset && _activeSelf &&
                                         (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// This always reports the active scene, whereas Unity returns the scene the object
        /// actually belongs to.
        /// </summary>
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            var was = activeInHierarchy;
            _activeSelf = value;
            Host.ActiveChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // Only two required types are read here. Unity's attribute can also name a third,
            // which this loop never adds.
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Host.ComponentAdded(c);
            return c;
        }

        internal IEnumerable<Component> Live => _components.Where(c => !c._destroyed);
        public T GetComponent<T>() => Live.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy || t.gameObject._isAsset)
                .SelectMany(t => t.gameObject.Live.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            // Inactive parents are searched too here, while Unity's GetComponentInParent skips
            // components on inactive objects unless asked to include them.
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found && found != null) return found;
            return default;
        }

        /// <summary>
        /// A name containing '/' is compared whole against object names here, while Unity treats it
        /// as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.Find<Transform>(false).FirstOrDefault(t => t.name == name)?.gameObject;
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;
        public override string name { get => _gameObject?.name; set { if (_gameObject != null) _gameObject.name = value; } }
        public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
        public bool CompareTag(string t) => _gameObject.CompareTag(t);
        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => _gameObject.TryGetComponent(out component);
        public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool _awoken, _started, _enableCalled;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Host.EnabledChanged(this);
            }
        }
        internal void EnabledSilently(bool value) => _enabled = value;
        public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Host.StopCoroutine(routine);
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutine(this, routine);
        public void StopAllCoroutines() => Host.StopAllCoroutines(this);
        public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time, -1);
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            Host.Call(so, "Awake");
            Host.Call(so, "OnEnable");
            return so;
        }
    }
}
