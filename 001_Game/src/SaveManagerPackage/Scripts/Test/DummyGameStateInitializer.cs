using Core.Systems.SaveManagerPackage.Scripts.Models.AcrossScenesData;
using Core.Systems.SaveManagerPackage.Scripts.Models.ScenesData;

namespace SaveManagerPackage.Scripts.Test
{
    using UnityEngine;
    using Zenject;
    using Core.Systems.SaveManagerPackage.Scripts;

    /// <summary>
    /// Awake is empty, so this component has no effect when added to a scene.
    /// </summary>
    public class DummyGameStateInitializer : MonoBehaviour
    {
        private void Awake()
        {
        }
    }
}
