/*
 * Base for MonoBehaviours that keep one instance of T in a static field, one per closed generic
 * type. Activate, OnEnable (when the field is empty) and EnsureOneCopy set the field. InstantClose
 * and OnApplicationQuit clear it only when it points to the closing object. onActivated listeners
 * are told of each enable and disable along with T's type.
 */
using System;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.Singleton
{
    public class Singleton<T> : MonoBehaviour
        where T : MonoBehaviour
    {
        public delegate void OnActivatedDelegate(bool enable, Type type);

        private static OnActivatedDelegate _onActivated;
        private static T _instance;

        public static event OnActivatedDelegate onActivated
        {
            add
            {
                _onActivated += value;
            }
            remove
            {
                _onActivated -= value;
            }
        }
        
        public static bool IsAwake => _instance != null;

        /// <summary>
        /// Returns the awake instance, else creates one from the prefab that [Prefab] names, else on a new object.
        /// </summary>
        public static T Activate()
        {
            if (IsAwake)
                return _instance;

            var instance = typeof(T).IsDefined(typeof(PrefabAttribute), true)
                ? Factory<T>.Instantiate()
                : new GameObject(typeof(T).Name).AddComponent<T>();
            // Creating the object runs its OnEnable, which usually registers it already. Checking
            // again keeps whichever instance was registered first.
            if (!IsAwake)
                _instance = instance;
            return _instance;
        }

        protected void OnEnable()
        {
            if (!IsAwake)
                _instance = this as T;
            _onActivated?.Invoke(true, typeof(T));
        }

        protected void OnDisable()
        {
            _onActivated?.Invoke(false, typeof(T));
        }

        /// <summary>
        /// The setter replaces the instance with no checks and raises no event.
        /// </summary>
        public static T Instance { get => _instance; set => _instance = value; }

        public virtual void OnApplicationQuit()
        {
            if (_instance == this)
                _instance = null;
        }

        public void InstantClose()
        {
            if (_instance == this)
                _instance = null;
            Destroy(gameObject);
        }


        public static void CloseIfAwaken()
        {
            if (IsAwake)
                (_instance as Singleton<T>)?.InstantClose();
        } 

        protected bool EnsureOneCopy(bool dontdestroy = true)
        {
            // A copy that finds another registered instance destroys its own GameObject and
            // returns false, so its caller should stop setting up. Otherwise it registers itself
            // and, by default, survives scene loads.
            if (IsAwake && _instance != this)
            {
                DLog($"a second copy on {name} is destroyed");
                Destroy(gameObject);
            return false;
            }

            _instance = this as T;
            if (dontdestroy)
                DontDestroyOnLoad(gameObject);
            return true;
        }

        protected static void DLog(object message)
        {
            Debug.Log($"[{typeof(T).Name}] {message}");
        }
    }
}
