using Game.Scripts.Buildings;
using GeneralPackage.Scripts.UI;
using UnityEngine;

namespace Game.Scripts.UI
{
    /// <summary>
    /// Shows the potion shop in Bar mode and hides it in every other mode.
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
			_buyPotionPanel.gameObject.SetActive(gameMode == GameMode.Bar);
		}

		private void OnDestroy()
		{
			GameModeManager.OnModeUpdated -= UpdateView;
		}
	}
}
