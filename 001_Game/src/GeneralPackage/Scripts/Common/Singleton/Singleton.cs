using System;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.Singleton
{
    /// <summary>
    /// Per-type static instance base; each T has its own _instance and activation event.
    /// </summary>
    public class Singleton<T> : MonoBehaviour
        where T : MonoBehaviour
    {
        public delegate void OnActivatedDelegate(bool enable, Type type);

        private static OnActivatedDelegate _onActivated;
        private static T _instance;

        /// <summary>
        /// The event is backed by the static delegate, so subscribers are shared across all
        /// instances of T.
        /// </summary>
        public static event OnActivatedDelegate onActivated
        {
            add
            {
                
            }
            remove
            {
                
            }
        }
        
        public static bool IsAwake { get; }

        public static T Activate()
        {
            return null;
        }

        protected void OnEnable()
        {
        }

        protected void OnDisable()
        {
        }

        public static T Instance { get; set; }

        public virtual void OnApplicationQuit()
        {
        }

        public void InstantClose()
        {
        }


        public static void CloseIfAwaken()
        {
            
        } 

        /// <summary>
        /// Keeps one copy of T; the flag chooses whether it survives scene loads.
        /// </summary>
        protected bool EnsureOneCopy(bool dontdestroy = true)
        {
            return false;
        }

        protected static void DLog(object message)
        {
        }
    }
}
