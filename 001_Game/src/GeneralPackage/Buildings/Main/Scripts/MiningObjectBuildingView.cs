/*
 * Shows the mining object's reload. UpdateView turns the time text and progress bar on only while
 * reloading, and reads progress from the source given to Init only then. A hidden bar therefore
 * keeps its last value.
 */
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.UI;
using TMPro;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class MiningObjectBuildingView : MonoBehaviour
    {
        [SerializeField] private ProgressBarUI _progressBarUI;
        [SerializeField] private TextMeshProUGUI _timeText;

        private IGetProgress _getProgress;

        public void Init(IGetProgress getProgress)
        {
            _getProgress = getProgress;
        }

        public void UpdateView(bool isDuringReload, string timeText)
        {
            _timeText.gameObject.SetActive(isDuringReload);

            if (isDuringReload)
            {
                _timeText.text = timeText;
            }

            UpdateProgressBar(isDuringReload);
        }

        private void UpdateProgressBar(bool isDuringReload)
        {
            if (isDuringReload)
            {
                // Needs Init to have run first, since the source set there is read here.
                var progress = _getProgress.GetProgress();
                _progressBarUI.SetProgress(progress);
            }

            _progressBarUI.gameObject.SetActive(isDuringReload);
        }
    }
}
