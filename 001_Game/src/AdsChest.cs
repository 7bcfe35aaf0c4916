/*
 * A reward chest that scales in and out and pays an item reward through a rewarded-ad button. Init
 * builds two AdsButtonLogic instances over the same RVButton, one with source "space" and one with
 * the configured UI source, and both pay into OnGiveReward. SetContent must run before a reward
 * can be paid; taking it adds the item to the inventory and hides the chest.
 */
using Game.Scripts.Buildings;
using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.Inventory;
using UI;
using UnityEngine;

public class AdsChest : MonoBehaviour
{
    [SerializeField] private ScaleUpObject _scaleUpObject;
    [SerializeField] private Transform _adsButtonDummy;
    [SerializeField] private PlayerChecker _playerChecker;
    [SerializeField] private string _uiAdsSource;

    private AdsButtonLogic _spaceAdsButtonLogic;
    private AdsButtonLogic _uiAdsButtonLogic;
    
    private ItemInstance _reward;
    private Sprite _sprite;
    private bool _isShown;

    /// <summary>
    /// True from Show until Hide. The controller reads it to skip a new offer and to decide whether
    /// a timeout still has to hide the chest.
    /// </summary>
    public bool IsBusy { get; private set; }

    public void Init(string placement)
    {
        // Default icon, replaced by SetContent.
        _sprite = Resources.Load<Sprite>("UnitedResources/Sprites/Emoji/emoji_x005");
        
        var rvButton = _adsButtonDummy.TryGetComponentInChildren<RVButton>();
        
        _spaceAdsButtonLogic = new AdsButtonLogic();
        
        _spaceAdsButtonLogic.Init(rvButton, OnGiveReward, _playerChecker, CanShowAdsButton, placement,
            "space", "", 0);

        _uiAdsButtonLogic = new AdsButtonLogic();
        
        _uiAdsButtonLogic.Init(rvButton, OnGiveReward, _playerChecker, CanShowAdsButton, placement,
            _uiAdsSource, "", 0);

    }

    public void SetContent(ItemInstance reward, Sprite icon)
    {
        _reward = reward;
        // Both logics get the count and item id, but only the UI one gets the icon.
        _spaceAdsButtonLogic.SetValue(_reward.Count);
        _spaceAdsButtonLogic.SetItemId(_reward.ItemAsset.Id);

        _sprite = icon;
        _uiAdsButtonLogic.SetValue(_reward.Count);
        _uiAdsButtonLogic.SetItemId(_reward.ItemAsset.Id);
        _uiAdsButtonLogic.SetIcon(_sprite);
    }
    
    public void Show(bool withAnimation = true)
    {
        _isShown = true;
        IsBusy = true;
        if (withAnimation)
            _scaleUpObject.ScaleUp();
        else
            _scaleUpObject.ForceScaleUp();
        // The delta of 1 is ignored; the call re-checks the UI button's visibility right after
        // showing.
        _uiAdsButtonLogic.DoUpdate(1);
    }
    
    public void Hide(bool withAnimation)
    {
        _isShown = false;
        if (withAnimation)
            _scaleUpObject.ScaleDown();
        else
            _scaleUpObject.ForceScaleDown();
        IsBusy = false;
    }
    
    /// <summary>
    /// The ad button shows only while playing, not under another mode's screen.
    /// </summary>
    private bool CanShowAdsButton()
    {
        return GameModeManager.Mode == GameMode.Play;
    }

    private void OnGiveReward()
    {
        InventoryManager.AddToItem(_reward);

        Hide(true);
    }
}
