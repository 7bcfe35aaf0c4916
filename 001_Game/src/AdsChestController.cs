/*
 * Runs two ad chests, a gem chest and a passive income chest, each with its own life time and
 * cooldown. Callers offer a reward through the TryShow methods, and a chest shows only if it is
 * not busy, its cooldown is over and a weighted draw from its reward datas succeeds. Update counts
 * both timers down every frame and hides a chest whose life time ran out, which starts that
 * chest's cooldown. Init must run before any TryShow call or Update, since both use the created
 * chests.
 */
using System.Collections.Generic;
using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Common.WeightRandom;
using UnityEngine;

public class AdsChestController : Singleton<AdsChestController>
{
    [SerializeField, Header("GemChest")] private float _lifeTimeGemChest;
    [SerializeField] private float _cooldawnGemChest;
    [SerializeField] private List<AdsChestRewardData> _gemChestRewardDatas;
    [SerializeField] private Transform _gemChestDummy;
    [SerializeField] private AdsChest _gemChestPrefab;
    [SerializeField] private Sprite _gemChestIcon;
    [SerializeField] private string _gemChestPlacement;
    
    [SerializeField, Header("PassiveIncomeChest")] private float _lifeTimePassiveIncomeChest;
    [SerializeField] private float _cooldawnPassiveIncomeChest;
    [SerializeField] private List<AdsChestRewardData> _passiveIncomeChestRewardDatas;
    [SerializeField] private Transform _passiveIncomeChestDummy;
    [SerializeField] private AdsChest _passiveIncomeChestPrefab;
    [SerializeField] private Sprite _passiveIncomeChestIcon;
    [SerializeField] private string _passiveIncomeChestPlacement;

    private AdsChest _gemAdsChest;
    private AdsChest _passiveIncomeAdsChest;
    
    /// <summary>
    /// Life timer of a shown chest; -1 marks that no timeout is pending.
    /// </summary>
    private float _timeToHideGemChest;
    private float _timeToHidePassiveIncomeChest;
    
    /// <summary>
    /// Cooldown left after a timed-out hide; a new chest can show only once this is at or below
    /// zero.
    /// </summary>
    private float _timeAfterHideGemChest;
    private float _timeAfterHidePassiveIncomeChest;

    public void Init()
    {
        _gemAdsChest = CreateAndInitNewChest(_gemChestPrefab, _gemChestDummy, _gemChestPlacement);
        _passiveIncomeAdsChest = CreateAndInitNewChest(_passiveIncomeChestPrefab, _passiveIncomeChestDummy, _passiveIncomeChestPlacement);
    }

    private void Update()
    {
        float deltaTime = Time.deltaTime;
        
        UpdateGemChest(deltaTime);
        UpdatePassiveIncomeChest(deltaTime);
    }

    public void TryShowGemChest(ItemInstance reward)
    {
        // Runs before the busy and cooldown checks, so a chest already showing takes this reward
        // as passed in, unscaled.
        _gemAdsChest.SetContent(reward, _gemChestIcon);
        
        if (_gemAdsChest.IsBusy)
        {
            return;
        }

        if (_timeAfterHideGemChest > 0)
        {
            return;
        }
        
        AdsChestRewardData rewardData = GetReward(_gemChestRewardDatas);

        if (rewardData == null)
        {
            return;
        }
        
        // Scales the count by the drawn multiplier with Mathf.Round, which rounds halves to even:
        // 10 × 1.5 gives 15, while 3 × 1.5 gives 4.5 and then 4.
        reward.Count = (int)Mathf.Round((float)reward.Count * rewardData.multiplierReward);
        _gemAdsChest.SetContent(reward, _gemChestIcon);
        
        _gemAdsChest.Show();
        _timeToHideGemChest = _lifeTimeGemChest;

    }
    
    public void TryShowPassiveIncomeChest(ItemAsset itemAsset)
    {
        // The passive chest always offers one unit of the asset, using the asset's own sprite as
        // icon.
        _passiveIncomeAdsChest.SetContent(new ItemInstance{Count = 1, ItemAsset = itemAsset}, itemAsset.Sprite);
        
        if (_passiveIncomeAdsChest.IsBusy)
        {
            return;
        }

        if (_timeAfterHidePassiveIncomeChest > 0)
        {
            return;
        }
        
        // The drawn data only gates showing here; its multiplier is not used.
        AdsChestRewardData rewardData = GetReward(_passiveIncomeChestRewardDatas);

        if (rewardData == null)
        {
            return;
        }
        
        _passiveIncomeAdsChest.Show();
        _timeToHidePassiveIncomeChest = _lifeTimePassiveIncomeChest;
    }

    private AdsChest CreateAndInitNewChest(AdsChest prefab, Transform point, string placement)
    {
        // Instantiated as a child of its dummy point, then given its placement.
        var chest = point.InstantiateChildObject(prefab);
        
        chest.Init(placement);

        return chest;
    }

    private void UpdateGemChest(float deltaTime)
    {
        _timeToHideGemChest -= deltaTime;
        _timeAfterHideGemChest -= deltaTime;

        // After a timeout the timer sits at -1 minus one frame's delta, so the branch below runs
        // each frame and, for a hidden chest, just sets it back to -1.
        if (_timeToHideGemChest > 0 || _timeToHideGemChest == -1)
        {
            return;
        }
        
        // A chest that is no longer busy, for example after its reward was taken, gets no
        // cooldown; only a chest hidden here on timeout starts one.
        if (!_gemAdsChest.IsBusy)
        {
            _timeToHideGemChest = -1;
        }
        else
        {
            _gemAdsChest.Hide(true);
            _timeToHideGemChest = -1;
            _timeAfterHideGemChest = _cooldawnGemChest;
        }
    }
    
    private void UpdatePassiveIncomeChest(float deltaTime)
    {
        _timeToHidePassiveIncomeChest -= deltaTime;
        _timeAfterHidePassiveIncomeChest -= deltaTime;

        // Same timing rules as the gem chest.
        if (_timeToHidePassiveIncomeChest > 0 || _timeToHidePassiveIncomeChest == -1)
        {
            return;
        }

        if (!_passiveIncomeAdsChest.IsBusy)
        {
            _timeToHidePassiveIncomeChest = -1;
        }
        else
        {
            _passiveIncomeAdsChest.Hide(true);
            _timeToHidePassiveIncomeChest = -1;
            _timeAfterHidePassiveIncomeChest = _cooldawnPassiveIncomeChest;
        }
    }

    private AdsChestRewardData GetReward(List<AdsChestRewardData> datas)
    {
        WeightRandom<AdsChestRewardData> weightRandom = new WeightRandom<AdsChestRewardData>();
        // Weights come from chanceReverse; an empty list draws nothing and gives null.
        weightRandom.AddElementsRange(datas, data => data.chanceReverse);

        AdsChestRewardData[] randomElements = weightRandom.GetRandomElements(1);
        
        return randomElements.Length > 0 ? randomElements[0] : null;
    }
}
