/*
 * Singleton that gives other code the scene camera and its shaker; Init must be called to run the
 * shaker's own setup.
 */
using GeneralPackage.Scripts.Common.Singleton;
using TestPlayerMovementPackage.Scripts.Player;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    public class CameraController : Singleton<CameraController>
    {
        
        [SerializeField] private Camera _camera;
        [SerializeField] private CameraShaker _cameraShaker;
        public Camera Camera => _camera;
        public CameraShaker CameraShaker => _cameraShaker;

        public void Init()
        {
            _cameraShaker.Init();
        }
    }
}
