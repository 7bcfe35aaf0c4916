using System.Linq;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.SceneLoadner
{
    /// <summary>
    /// Turns a mode's scene on and off: the scene is the root object named after it, kept loaded and only
    /// activated or deactivated. A name with no such root does nothing.
    /// </summary>
    public static class SceneLoader
    {
        public static void EnableScene(string sceneName)
        {
            SetSceneActive(sceneName, true);
        }

        public static void DisableScene(string sceneName)
        {
            SetSceneActive(sceneName, false);
        }

        private static void SetSceneActive(string sceneName, bool isActive)
        {
            var roots = Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null && t.name == sceneName);
            foreach (var root in roots)
                root.gameObject.SetActive(isActive);
        }
    }
}
