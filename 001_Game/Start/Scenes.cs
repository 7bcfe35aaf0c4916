using System;
using System.Collections.Generic;
using GeneralPackage.Scripts.Controllers;
using MapManagerPackage.Scripts.Loading;
using TestPlayerMovementPackage.Scripts.Player;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// The game's scenes, built in code as a scene file would build them: objects, the game's components and their
    /// serialized values. Missing art is left blank.
    /// </summary>
    public static class Scenes
    {
        public const string Loading = "Loading";

        /// <summary>Starts the player on the first scene.</summary>
        public static void Boot()
        {
            Host.Scenes = new List<string> { Loading };
            Host.Boot(typeof(LoadingManager).Assembly, Build, Loading);
        }

        public static void Build(string scene)
        {
            switch (scene)
            {
                case Loading:
                    BuildLoading();
                    break;
                default:
                    throw new ArgumentException($"No scene '{scene}' in the build", nameof(scene));
            }
        }

        private static void BuildLoading()
        {
            var cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
            cameraObject.transform.position = new Vector3(0, 12, -10);
            cameraObject.transform.rotation = Quaternion.Euler(50, 0, 0);
            var camera = cameraObject.AddComponent<Camera>();
            var shaker = Host.Set(cameraObject.AddComponent<CameraShaker>(), "_shakeAmount", 0.5f);
            Host.Set(shaker, "_shakePeriodTime", 0.3f);
            Host.Set(shaker, "_dropOffTime", 0.5f);
            Host.Set(shaker, "_axis", Vector3.forward);
            var controller = cameraObject.AddComponent<CameraController>();
            Host.Set(controller, "_camera", camera);
            Host.Set(controller, "_cameraShaker", shaker);
            new GameObject("LoadingManager").AddComponent<LoadingManager>();
        }
    }
}
