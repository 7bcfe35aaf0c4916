using Game.Scripts.Buildings;
using Game.Scripts.GameCore.GameModes;
using GeneralPackage.Scripts.UI;
using GeneralPackage.Scripts.UI.UIAbilities;
using UnityEngine;

namespace Game.Scripts.UI
{
    /// <summary>
    /// Shows the potion shop outside the conveyor mode and hides the ability views while conveyor
    /// mode is active.
    /// </summary>
    public class BarPanel : ActivateView
	{
		[SerializeField] private BuyPotionPanel _buyPotionPanel;

		/// <summary>
		/// Subscribed in Awake so mode changes are seen even while the panel is inactive; removed
		/// in OnDestroy.
		/// </summary>
		private void Awake()
		{
			GameModeManager.OnModeUpdated += UpdateView;
		}

		private void UpdateView(GameMode gameMode)
		{
			if (gameMode is ConveyorGameMode)
			{
				ShowActivateAbilitiesController.Instance.HideActivateViewCount(1);
				ShowActivateAbilitiesController.Instance.HideActivateViewCount(2);
			}
			else
			{
				ShowActivateAbilitiesController.Instance.ShowActivateView(_buyPotionPanel);
			}
		}

		private void OnDestroy()
		{
			GameModeManager.OnModeUpdated -= UpdateView;
		}
	}
}
