/*
 * A shop row that sells one player buff. SetContent fills in the title, icon and cost, and sets up
 * a ChangeCostLogic that calls UpdateCost back when the price changes. It also subscribes to
 * inventory changes, so the price colour and the ad badge follow the player's resources. A click
 * pays from the inventory when there is enough and otherwise offers a rewarded video. Either way
 * ForceBuyBuff upgrades the buff and moves the cost logic on.
 */
using Game.Scripts.Buffs;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI
{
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
		
		/// <summary>
		/// Exposes the stored PlayerBuffAsset through its base type.
		/// </summary>
		public BuffAsset BuffAsset => _buffAsset;

		protected override void OnInit()
		{
			// The click handler is attached once here, so clicks do nothing before the base class
			// runs OnInit.
			_button.onClick.AddListener(OnButtonClicked);
		}

		public void SetContent(PlayerBuffAsset buffAsset)
		{
			_buffAsset = buffAsset;

			// The percent is whole, as PlayerBuff reads it: 25 shows "Up +25%"; the cast truncates,
			// so 25.7 also shows 25.
			_title.text = $"Up +{(int)buffAsset.AddDamagePercent}%";
			_icon.sprite = buffAsset.Icon;

			_cost.SetIcon(buffAsset.Cost.ItemAsset.Sprite);

			// The start cost is shown until the general cost's condition is met.
			_changeCostLogic = new ChangeCostLogic();
			_changeCostLogic.Init(buffAsset.UnlockGeneralCostConditionData, buffAsset.StartCost, buffAsset.Cost, this);

			InventoryManager.OnInventoryChanged += OnInventoryChanged;

			UpdateView();
		}

		public void UpdateCost(ItemInstance cost) => UpdatePrice();

		private void OnInventoryChanged(string itemId, double count) => UpdatePrice();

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

			// Before the cost logic is set up there is no price to show.
			if (cost == null)
				return;

			_cost.SetText(cost.Count.ToString());

			bool isEnough = InventoryManager.HasEnough(cost);
			
			_cost.SetTextColor(isEnough ? _enoughResourceColor : _notEnoughResourceColor);
			// The ad badge appears exactly when the price can't be paid, since a click then goes
			// to a rewarded video instead.
			_adsView.SetActive(!isEnough);
		}

		private void OnButtonClicked()
		{
			if (InventoryManager.HasEnough(_changeCostLogic.CurrentCost))
			{
				InventoryManager.Withdraw(_changeCostLogic.CurrentCost);
				ForceBuyBuff();

				return;
			}
			
			// Nothing is withdrawn on this path. The buff is granted only through ForceBuyBuff,
			// passed in as the reward callback.
			AdsController.Instance.AdsRewardedLogic.ActivateWithRewardedVideo(ForceBuyBuff, "potion", "bar",
				_buffAsset.Id, 0);
		}
		
		private void ForceBuyBuff()
		{
			_buffAsset.UpgradeBuffFill();
			// Tells the cost logic that a purchase happened, which can change CurrentCost;
			// UpdateView then redraws with the new price.
			_changeCostLogic.OnSpendingResource();
			
			UpdateView();
		}

		private void OnDestroy()
		{
			_button.onClick.RemoveAllListeners();
			// The inventory event is static, so it must be unsubscribed or it would keep calling
			// this destroyed view.
			InventoryManager.OnInventoryChanged -= OnInventoryChanged;
		}
	}
}
