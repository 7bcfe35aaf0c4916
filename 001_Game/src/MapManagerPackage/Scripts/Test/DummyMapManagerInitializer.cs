using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.GameController;
using GeneralPackage.Scripts.GameData.Score;
using GeneralPackage.Scripts.Levels;
using GeneralPackage.Scripts.Pause;
using GeneralPackage.Scripts.SceneLoader;
using GeneralPackage.Scripts.SoundManager;
using GeneralPackage.Scripts.Upgrade;
using UnityEngine;

namespace MapManagerPackage.Scripts.Test
{
    public class DummyMapManagerInitializer : MonoBehaviour
    {
        void Awake()
        {
        }
    }
}
