/*
 * Shows the robot building's state: a cost text with icon, coloured by whether the player can
 * afford it, a progress bar fed by an IGetProgress source, and extra objects switched by buff
 * availability. The cost logic writes the text through IUpdateCost, while the building calls
 * UpdateView each frame.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using System.Collections.Generic;
    using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
    using GeneralPackage.Scripts.Inventory;
    using GeneralPackage.Scripts.UI;
    using TMPro;
    using UnityEngine;

    public class RobotBuildingView : MonoBehaviour, IUpdateCost
    {
        [SerializeField]
        private ProgressBarUI _progressBarUI;

        [SerializeField]
        private TextMeshProUGUI _costText;

        [SerializeField]
        private List<GameObject> _additionalBuffView;

        [SerializeField]
        private Color _defaultCostColor;

        [SerializeField]
        private Color _notEnoughCostColor;

        private IGetProgress _getProgress;

        public void Init(IGetProgress getProgress)
        {
            // Until this runs, the progress source is null and the bar is fed 0.
            _getProgress = getProgress;
        }

        public void UpdateCost(ItemInstance cost)
        {
            _costText.text = cost.ToStringWithIcon();
        }

        public void UpdateView(bool canBuff, bool hasItems)
        {
            // Only the colour changes with affordability; the text itself is set by UpdateCost.
            _costText.color = hasItems ? _defaultCostColor : _notEnoughCostColor;
            UpdateProgressBar(canBuff);
            // The extra objects are turned on exactly when the bar's flag says a buff cannot be
            // bought.
            UpdateAdditionalView(!canBuff);
        }

        /// <summary>
        /// The bar shows the progress while no buff can be bought, and hides once one can.
        /// </summary>
        private void UpdateProgressBar(bool canBuff)
        {
            _progressBarUI.ToProgress(_getProgress?.GetProgress() ?? 0, !canBuff);
        }

        /// <summary>
        /// The extra views show while the buff is on.
        /// </summary>
        private void UpdateAdditionalView(bool isActive)
        {
            foreach (var view in _additionalBuffView)
            {
                view.SetActive(isActive);
            }
        }
    }
}
