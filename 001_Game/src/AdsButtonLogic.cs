/*
 * Wraps an RVButton that starts hidden and is then shown or hidden as a caller-given predicate
 * changes. On a paid ad it runs the caller's callback, grants a library buff and hides the button.
 * The setters forward value, item id, icon and text to the button.
 */
using System;
using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Common.Extensions;
using UI;
using UnityEngine;

public class AdsButtonLogic
{
    private PlayerChecker _playerChecker;
    private Func<bool> _canShowButton;
    private Action _onAdsView;
    
    private RVButton _adsButton;
    
    public Transform DummyAdditiveViewButton => _adsButton?.AdditiveViewDummy;
    
    public void Init(RVButton adsButton, Action onAdsView, PlayerChecker playerChecker, Func<bool> canShowButton, string placement, string source, string itemId, double value)
    {
        _adsButton = adsButton;
        _playerChecker = playerChecker;
        _canShowButton = canShowButton;
        
        // Hidden without animation first, so UpdateAdsButtonView below shows it only if the
        // predicate already holds.
        SetActiveAdsButtonCanvas(false, false);
        
        // The click action reads _onAdsView when it is invoked, so it runs the wrapper assigned
        // below, not the field's value at this point.
        _adsButton?.SetContent(() =>
        {
            _onAdsView?.Invoke();

            // Hidden after the callback whatever the predicate says; a later DoUpdate may show it
            // again.
            SetActiveAdsButtonCanvas(false);
        }, placement, source, itemId, value);

        // After the caller's callback, adds the first "ads_max_energy" buff of the buff library,
        // if it has one.
        _onAdsView = () =>
        {
            onAdsView?.Invoke();
            
            BuffAsset[] datas = ResourcesData.BuffLibrary.List.FindAll(buff => buff.Id == "ads_max_energy").ToArray();

            if (datas.Length > 0)
            {
                BuffController.Instance.AddBuff(datas[0]);
            }
        };

        UpdateAdsButtonView();
    }
    
    public void DoUpdate(float deltaTime)
    {
        // deltaTime is unused; each call only re-checks visibility.
        UpdateAdsButtonView();
    }
    
    public void SetAdditionalText(string text)
    {
        _adsButton?.SetAdditionalText(text);
    }
    
    public void SetIcon(Sprite icon)
    {
        _adsButton?.SetIcon(icon);
    }
    
    public void SetValue(double value)
    {
        _adsButton?.SetValue(value);
    }
    
    public void SetItemId(string itemId)
    {
        _adsButton?.SetItemId(itemId);
    }
    
    private void UpdateAdsButtonView()
    {
        // Show or Hide runs only on a change: inactive and allowed shows, active and disallowed
        // hides, and the other two cases do nothing.
        bool wasActive = _adsButton.gameObject.activeSelf;
        bool canShowMaxEnergyAdsButton = CanShowAdsButton();

        switch (wasActive)
        {
            case false when canShowMaxEnergyAdsButton:
                SetActiveAdsButtonCanvas(true);
                break;
            
            case true when !canShowMaxEnergyAdsButton:
                SetActiveAdsButtonCanvas(false);
                break;
        }
    }
    
    private bool CanShowAdsButton()
    {
        // Init must be given a non-null predicate, since invoking a null delegate throws.
        return _canShowButton();
    }
    
    /// <summary>
    /// withAnimation is handed on to the button's Show or Hide.
    /// </summary>
    private void SetActiveAdsButtonCanvas(bool isActive, bool withAnimation = true)
    {
        if (isActive)
        {
            _adsButton.Show(withAnimation);
        }
        else
        {
            _adsButton.Hide(withAnimation);
        }
    }
}
