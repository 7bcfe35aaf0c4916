using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

namespace Game.Scripts.Tutorials
{
    /// <summary>
    /// The first time a leader falls, shows the hint that a leader can be revived for crystals by watching an
    /// ad, where the leader fell. Does nothing when the scene has no such hint.
    /// </summary>
    public class AdCrystalReviveTutorial : Singleton<AdCrystalReviveTutorial>
    {
        [SerializeField] private GameObject _hint;

        private bool _wasShown;

        public static void TryActivate(Vector3 position)
        {
            var tutorial = Instance;
            if (tutorial == null || tutorial._wasShown)
                return;

            tutorial._wasShown = true;
            tutorial._hint.transform.position = position;
            tutorial._hint.SetActive(true);
        }
    }
}
