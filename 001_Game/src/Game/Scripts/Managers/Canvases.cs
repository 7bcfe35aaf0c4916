using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

namespace Game.Scripts.Managers
{
    /// <summary>
    /// Holds the scene's canvases; the gameplay canvas is shown only in Play mode.
    /// </summary>
    public class Canvases : Singleton<Canvases>
    {
        [SerializeField] private Canvas _gameplayCanvas;

        public Canvas GameplayCanvas => _gameplayCanvas;
    }
}
