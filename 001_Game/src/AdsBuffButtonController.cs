/*
 * Offers a random timed buff through a rewarded-ad button and grants it when the ad pays out. Each
 * frame, Update ticks the cooldown and spends the current offer's life timer. Once the cooldown
 * has set the ready flag and the game is in Play mode, it picks a weighted buff from the current
 * quest's datas and puts it on the button. A paid ad adds the buff, spawns its view under the
 * button and restarts the cooldown; an expired offer clears the buff and restarts the cooldown as
 * well. Init must run first, because Update does nothing until the button logic exists.
 */
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Common.WeightRandom;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Rewards;
using UI;
using UnityEngine;

public class AdsBuffButtonController : Singleton<AdsBuffButtonController>
{
    /// <summary>
    /// How long one offer stays on the button before OnWaitEnd withdraws it, counted in deltaTime
    /// seconds.
    /// </summary>
    [SerializeField] private float _lifeTimeButton;
    /// <summary>
    /// Gap between one offer ending and the next becoming ready; OnCooldownEnd fires after it.
    /// </summary>
    [SerializeField] private float _cooldown;
    [SerializeField] private string _source;
    
    private AdsBuffButtonDatas _datas;
    private BuffAsset _currentBuff;
    /// <summary>
    /// Starts false and is set only by OnCooldownEnd, so no offer appears before a cooldown has
    /// finished.
    /// </summary>
    private bool _isBuffReady;
    private GameObject _currentBuffView;
    private AdsButtonLogic _adsButtonLogic;
    private WaitTimeLogic _waitTimeLogic;
    private WaitTimeLogic _cooldownLogic;
    
    public void Init()
    {
        // Created before the button logic, so Update, which runs only once _adsButtonLogic is set,
        // always finds a cooldown to tick.
        _cooldownLogic = new WaitTimeLogic(_cooldown, OnCooldownEnd);
        
        CreateAndInitButton();
        
        TryFindDatas();
    }
    
    private void Update()
    {
        if (_adsButtonLogic == null)
        {
            return;
        }

        float deltaTime = Time.deltaTime;
        
        // While no offer is ready, a true result from the cooldown's update also skips any offer
        // timer still running.
        if (_isBuffReady == false && _cooldownLogic.DoUpdate(deltaTime))
        {
            _waitTimeLogic?.Skip();
        }

        var canShowButton = CanShowAdsButton();
        
        // Outside Play mode, any running offer timer is skipped on every frame.
        if (CanShowAdsButton() == false)
        {
            _waitTimeLogic?.Skip();
        }
        
        // The offer's time runs while it is up.
        _waitTimeLogic?.DoUpdate(deltaTime);

        if (_currentBuff == null)
        {
            if (_isBuffReady == false || canShowButton == false)
            {
                return;
            }

            // Always passes, but it first clears the ready flag, so one finished cooldown yields
            // at most one offer pick.
            if (TryStartShowButton() == false)
            {
                return;
            }

            AdsBuffButtonData buffButtonData = TryGetRandomBuffButtonData();
            
            if (buffButtonData == null)
            {
                return;
            }
            
            TrySpawnNewButtonView(buffButtonData);
            
            // Each offer gets a fresh life timer, and its end calls OnWaitEnd.
            _waitTimeLogic = new WaitTimeLogic(_lifeTimeButton, OnWaitEnd);
        }

        // Refreshes the button's visibility after _currentBuff may have changed this frame.
        _adsButtonLogic?.DoUpdate(deltaTime);
    }

    private void OnDestroy()
    {
        // Uses Unity's object check on the view, so a view that is already destroyed is skipped.
        if (_currentBuffView)
        {
            _adsButtonLogic.DummyAdditiveViewButton.RemoveAllChildren(false);
            Destroy(_currentBuffView);
        }

        _adsButtonLogic = null;
    }
    
    public void ShowButton()
    {
        // Returns while an offer is up, the cooldown is running or a taken buff's view still
        // exists; otherwise it only switches the cooldown to ignore time scale.
        if (_currentBuff != null || _cooldownLogic.IsDuringWait || _currentBuffView)
        {
            return;
        }

        _cooldownLogic.SetIgnoreTimeScale(true);

    }
    
    private void CreateAndInitButton()
    {
        RVButton rvButton = transform.TryGetComponentInChildren<RVButton>();

        _adsButtonLogic = new AdsButtonLogic();
        
        // The button is visible only while a buff is on offer and no other view blocks it.
        _adsButtonLogic.Init(rvButton, OnGiveReward, null, () => _currentBuff != null && CanShowAdsButton(), _source, _source, "", 0);
    }

    /// <summary>
    /// The offers are the current quest's ad buff datas; without a current quest no offers are
    /// ever picked.
    /// </summary>
    private void TryFindDatas()
    {
        if (!QuestsController.IsAwake || !QuestsController.Instance.TryGetCurrentQuestAsset(out var questAsset))
        {
            return;
        }

        _datas = questAsset.AdsBuffButtonDatas;
    }

    /// <summary>
    /// The button shows only while playing, not under another mode's screen.
    /// </summary>
    private bool CanShowAdsButton()
    {
        return GameModeManager.Mode == GameMode.Play;
    }

    private bool TryStartShowButton()
    {
        _isBuffReady = false;

        return true;
    }
    
    private AdsBuffButtonData TryGetRandomBuffButtonData()
    {
        if (_datas == null)
        {
            return null;
        }
        
        var weightRandom = new WeightRandom<AdsBuffButtonData>();
        
        // Each data weighs by its GetWeight, and one element is drawn.
        weightRandom.AddElementsRange(_datas.Datas, data => data.GetWeight);
            
        AdsBuffButtonData[] randomElements = weightRandom.GetRandomElements(1);

        // An empty draw, for example from an empty list, gives null, and Update then skips the
        // offer.
        return randomElements.Length > 0 ? randomElements[0] : null;
    }
    
    private void TrySpawnNewButtonView(AdsBuffButtonData buffButtonData)
    {
        // Setting _currentBuff makes the button's show predicate true on its next update, and the
        // button shows the buff's duration as its value.
        _currentBuff = buffButtonData.BuffAsset;

        _adsButtonLogic.SetValue(buffButtonData.BuffAsset.Duration);
        _adsButtonLogic.SetItemId(buffButtonData.BuffAsset.Id);
        _adsButtonLogic.SetAdditionalText(buffButtonData.BuffAsset.DisplayName);
    }
    
    private void OnGiveReward()
    {
        TryAddBuff();
        
        StartCooldownLogic();
        
        // Skips the offer's life timer now that the buff is taken, after the cooldown has already
        // restarted.
        _waitTimeLogic?.Skip();
    }

    private void TryAddBuff()
    {
        BuffController.Instance.AddBuff(_currentBuff);
        OnBuffAdded(_currentBuff);
    }

    /// <summary>
    /// The offer is over, taken or not: its button hides and the next one waits out the cooldown.
    /// </summary>
    private void OnWaitEnd()
    {
        _currentBuff = null;
        // A zero delta only re-evaluates visibility, and with _currentBuff null the button hides.
        _adsButtonLogic?.DoUpdate(0);
        StartCooldownLogic();
    }
    
    /// <summary>
    /// The taken offer's view goes under the button's additive dummy, and the buff is counted in
    /// the statistics.
    /// </summary>
    private void OnBuffAdded(BuffAsset buffAsset)
    {
        // The first data holding this buff asset supplies the view; with no match or no datas,
        // nothing is spawned.
        var viewPrefab = _datas?.Datas.Find(data => data.BuffAsset == buffAsset)?.ViewPrefab;

        if (viewPrefab != null)
            _currentBuffView = Instantiate(viewPrefab, _adsButtonLogic.DummyAdditiveViewButton);

        if (StatisticController.IsAwake)
            StatisticController.Instance.AddBuff(buffAsset);
    }
    
    private void StartCooldownLogic()
    {
        _isBuffReady = false;
        _cooldownLogic.Restart();
    }
    
    private void OnCooldownEnd()
    {
        _isBuffReady = true;
    }
}
