using System.Collections;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

namespace GeneralPackage.Scripts.Coroutine_
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour. The runner object is made on first
    /// use and survives scene loads, so a coroutine outlives the scene that started it.
    /// </summary>
    public class CoroutineController : Singleton<CoroutineController>
    {
        private void Awake()
        {
            EnsureOneCopy();
        }

        public static Coroutine Start(IEnumerator routine)
        {
            return Activate().StartCoroutine(routine);
        }
    }
}
