/*
 * Building UI that shows a spawn's cost and whether the player can pay it. Cost logic feeds it
 * through IUpdateCost and the spawn logic through UpdateView, while Init keeps the countdown
 * progress source for the bar.
 */
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using TMPro;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class SpawnCloneByTriggerBuildingView : MonoBehaviour, IUpdateCost
    {
        #region Serialize Fields

        [SerializeField] private ProgressBarUI _progressBarUI;
        [SerializeField] private TextMeshProUGUI _costText;
        [SerializeField] private Color _defaultCostColor;
        [SerializeField] private Color _notEnoughCostColor;

        #endregion

        #region Private Fields

        private IGetProgress _getSpawnProgress;

        #endregion

        #region Public Methods

        public void Init(IGetProgress getSpawnProgress)
        {
            // Progress source that UpdateProgressBar reads.
            _getSpawnProgress = getSpawnProgress;
        }

        public void UpdateCost(ItemInstance cost)
        {
            _costText.text = cost.ToStringWithIcon();
        }

        public void UpdateView(bool hasItems)
        {
            // True shows the default cost color; false shows the color for not having enough
            // items.
            _costText.color = hasItems ? _defaultCostColor : _notEnoughCostColor;
        }

        #endregion

        #region Private Methods

        private void UpdateProgressBar()
        {
            // The bar takes progress from 0 to 1.
            _progressBarUI.SetProgress(_getSpawnProgress.GetProgress());
        }

        #endregion
    }
}
