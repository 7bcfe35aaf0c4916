/*
 * Draws a construction site's icon, the unpaid amount in thousands, and a progress bar read from
 * an IGetProgress source. Init stores that source before its first UpdateView, which reads it for
 * the bar.
 */
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class BuildingPlaceView : MonoBehaviour
    {
        [SerializeField]
        private ProgressBarUI _progressBar;

        [SerializeField]
        private Image _icon;

        [SerializeField]
        private TextMeshProUGUI _priceText;
        
        [SerializeField]
        private ScaleUpObject _scaleUpObject;

        private IGetProgress _buildingProgress;
        private ItemAsset _costItemAsset;
        public ScaleUpObject ScaleUpObject => _scaleUpObject;

        public void Init(IGetProgress buildingProgress, Sprite icon, ItemAsset costItemAsset, double leftCount)
        {
            _buildingProgress = buildingProgress;
            UpdateView(leftCount);

            _icon.sprite = icon;
            _costItemAsset = costItemAsset;
        }

        public void UpdateView(double leftCount)
        {
            // Shown in thousands: 2500 left gives 2.5, printed with the default format, while 500
            // gives 0.5, printed with the F format.
            var k = (float)leftCount / 1000;
            _priceText.SetText($"<color=gold>{(k >= 1 ? $"{k}" : $"{k:F}")}/k</color>");
            _progressBar.SetProgress(_buildingProgress.GetProgress());
        }
    }
}
