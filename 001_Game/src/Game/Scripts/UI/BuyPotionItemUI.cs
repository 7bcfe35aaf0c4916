using Game.Scripts.Buffs;
using Game.Scripts.GameCore;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI
{
	/// <summary>
	/// One shop entry for a boost potion. It shows the boost size and current price, and it buys
	/// with cash or through an ad when cash is short.
	/// </summary>
	public class BuyPotionItemUI : ActivateView, IUpdateCost
	{
		[SerializeField] private TextMeshProUGUI _title;
		[SerializeField] private PanelWithIconUI _cost;
		[SerializeField] private GameObject _adsView;
		[Space]
		[SerializeField] private Color _enoughResourceColor;
		[SerializeField] private Color _notEnoughResourceColor;
		[Space]
		[SerializeField] private Button _button;
		[SerializeField] private Image _icon;
		[SerializeField] private GameObject _lockGO;

		private PlayerBuffAsset _buffAsset;
		private ChangeCostLogic _changeCostLogic;
		
		public BuffAsset BuffAsset => _buffAsset;

		/// <summary>
		/// Runs once, separately from SetContent, so showing new content never adds a second click
		/// listener.
		/// </summary>
		protected override void OnInit()
		{
			_button.onClick.AddListener(OnButtonClicked);
		}

		/// <summary>
		/// Call once per item: each call subscribes to currency changes again, and OnDestroy
		/// removes only one of those subscriptions.
		/// </summary>
		public void SetContent(PlayerBuffAsset buffAsset)
		{
			_buffAsset = buffAsset;

			// A BuffPercent of 0.25 shows "Up +25%"; the cast truncates, so 0.257 also shows 25.
			_title.text = $"Up +{(int)(buffAsset.BuffAsset.BuffPercent * 100)}%";
			_icon.sprite = buffAsset.Icon;

			_cost.SetIcon(buffAsset.CostAsset.Icon);

			_changeCostLogic = new ChangeCostLogic(buffAsset.UpdatePriceAsset);
			_changeCostLogic.SetCostNotification(this);

			// Keeps the price colour and the ad hint in step with the player's balance.
			CurrencyController.Instance.OnChangeResource += UpdatePrice;

			UpdateView();
		}

		public void UpdateCost(ItemInstance cost) => UpdatePrice();

		public void UpdateView()
		{
			UpdateLock();
			UpdatePrice();
		}

		private void UpdateLock()
		{
			bool isLock = false;
			
			_lockGO.SetActive(isLock);
			_button.interactable = !isLock;
		}

		public void UpdatePrice()
		{
			var cost = _changeCostLogic.CurrentCost;

			var currentResourcesCount = CurrencyController.Instance.GetItemInstances()
				.Find(instance => instance.ItemKey == cost.ItemKey).Amount;

			_cost.SetText(GuiHelpers.GetNumTextUtil(cost.Amount, 1));

			bool isEnough = currentResourcesCount >= cost.Amount;
			
			_cost.SetColor(isEnough ? _enoughResourceColor : _notEnoughResourceColor);
			// The ad marker appears only while the balance is below the price, matching the ad
			// path in OnButtonClicked.
			_adsView.SetActive(!isEnough);
		}

		private void OnButtonClicked()
		{
			if (CurrencyController.Instance.GetItemInstances().Find(instance => instance.ItemKey == ResourceKeyType.Cash).Amount
			    >= _changeCostLogic.CurrentCost.Amount)
			{
				ForceBuyBuff();

				return;
			}
			
			// The buff is granted only when the ad reports it was watched, through the callback.
			AdManager.Instance.ShowAd(ForceBuyBuff);
		}
		
		/// <summary>
		/// Applies the buff, then moves the price on to its next step and redraws the view so the
		/// new price shows.
		/// </summary>
		private void ForceBuyBuff()
		{
			_buffAsset.UpgradeBuffFill();
			_changeCostLogic.OnSpendingResource();
			
			UpdateView();
		}

		private void OnDestroy()
		{
			_button.onClick.RemoveAllListeners();
			CurrencyController.Instance.OnChangeResource -= UpdatePrice;
			_changeCostLogic.RemoveCostNotification(this);
		}
	}
}
