/*
 * Shows a clone buff building's price and the progress of its wait. ChangeCostLogic writes the
 * cost text through IUpdateCost, and the progress bar reads the IGetProgress given to Init, which
 * is the building's wait logic.
 */
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using TMPro;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class CloneBuffBuildingView : MonoBehaviour, IUpdateCost
    {
        [SerializeField]
        private ProgressBarUI _progressBarUI;
        
        [SerializeField]
        private TextMeshProUGUI _costText;
        
        [SerializeField]
        private TextMeshProUGUI _timeText;
        
        [SerializeField]
        private Color _defaultCostColor;
        
        [SerializeField]
        private Color _notEnoughCostColor;
        
        private IGetProgress _getProgress;

        public void Init(IGetProgress getProgress)
        {
            _getProgress = getProgress;
        }

        public void UpdateCost(ItemInstance cost)
        {
            // ChangeCostLogic calls this at Init and on each cost change, so the text follows the
            // current price.
            _costText.text = cost.ToStringWithIcon();
        }

        public void UpdateView(bool canBuff, bool hasItems, bool isActiveCurrentBuff, string timeText)
        {
            UpdateProgressBar(canBuff);
        }
        
        private void UpdateProgressBar(bool canBuff)
        {
            // Before Init there is no progress source, so the bar is drawn at 0.
            float progress = 0;
            
            if (_getProgress != null)
                progress = _getProgress.GetProgress();

            // The bar's second argument is the inverse of canBuff.
            _progressBarUI.ToProgress(progress, !canBuff);
        }
    }
}
