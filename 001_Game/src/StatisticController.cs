using System;
using System.Linq;
using SaveManagerPackage.Scripts.SaveStates;
using AnalyticsPackage.Scripts;
using Game.Scripts.Clone;
using Game.Scripts.Controllers;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;

[Prefab("StatisticController")]
public class StatisticController : Singleton<StatisticController>
{
    private StatisticState _statisticState;
    /// <summary>
    /// Play-time thresholds in seconds, ascending from 1 s to 6 h (21600). Each tick compares
    /// against one entry.
    /// </summary>
    private int[] _timesForStatistic =
         new[] { 1, 3, 5, 15, 30, 60, 3 * 60, 5 * 60, 10 * 60, 30 * 60, 60 * 60, 3 * 60 * 60, 6 * 60 * 60 };

    /// <summary>
    /// Starts after the last threshold sent, in this session or an earlier one. After a load with a
    /// large saved play time, one threshold is sent per second until the index catches up.
    /// </summary>
    private int _lastSendTimeIndex;
    private float _currentOneSecond;
    /// <summary>
    /// Raised after the play time is stored and any threshold is sent.
    /// </summary>
    public Action EveryOneSecond;

    private void Awake()
    {
        if (!EnsureOneCopy())
            return;

        _statisticState = GeneralPackage.SaveManager.GameState.StatisticState;
        _lastSendTimeIndex = Array.FindIndex(_timesForStatistic, time => time > _statisticState.GetLastTotalPlayTimeStatsSent());
        if (_lastSendTimeIndex < 0)
            _lastSendTimeIndex = _timesForStatistic.Length;
            SetAllProperties();

        // Coin and gem stats refresh on every inventory change; OnDestroy unsubscribes.
        InventoryManager.OnInventoryChanged += OnInventoryChanged;
        GameEvents.KillDieCloneActions.OnKill += OnKill;
        GameEvents.KillDieCloneActions.OnDie += OnDie;
    }

    private void Update() =>
        UpdateEveryOneSecond(Time.deltaTime);

    private void UpdateEveryOneSecond(float deltaTime)
    {
        _currentOneSecond += deltaTime;
        // Reset to 0 rather than reduced by 1, so the overshoot is dropped: a 1.03 s total loses
        // 0.03 s.
        if (_currentOneSecond < 1)
            return;

        OnEveryOneSecond();
        _currentOneSecond = 0;
    }

    private void OnEveryOneSecond()
    {
        // The value before the increment is compared: if the saved value is 4, 5 is stored and 4
        // is checked against the threshold.
        var time = _statisticState.GetTotalPlayTime();
        _statisticState.SetTotalPlayTime(time + 1);

        //send statistic
        TrySendStatistic(time);
        EveryOneSecond?.Invoke();
    }

    private void TrySendStatistic(float time)
    {
        // Every threshold has been sent.
        if (_lastSendTimeIndex >= _timesForStatistic.Length)
            return;

        var triggerTime = _timesForStatistic[_lastSendTimeIndex];
        if (time < triggerTime)
            return;

        ProxyAnalytics.TimeFunnel(triggerTime);
        SetLastTimeStampsProperty();
        CountLastSendTimeIndex();
    }

    public void SetLastTimeStampsProperty()
    {
        var time = _timesForStatistic[_lastSendTimeIndex];
        _statisticState.SetLastTotalPlayTimeStatsSent(time);
    }

    private void CountLastSendTimeIndex()
    {
        // Steps past the last entry once it is sent, which ends the sends.
        if (_lastSendTimeIndex < _timesForStatistic.Length)
            _lastSendTimeIndex++;
    }

    private void OnInventoryChanged(string itemId, double count)
    {
        // Items other than coins and gems are ignored.
        switch (itemId)
        {
            case InventoryManager.CoinId:
                SetTotalCoinsCountProperty();
                SetCurrentCoinsCountProperty();
                break;
            case InventoryManager.GemId:
                SetTotalGemsCountProperty();
                SetCurrentGemsCountProperty();
                break;
        }
    }

    /// <summary>
    /// A kill by the player's side counts once.
    /// </summary>
    private void OnKill(CloneSide from, CloneSide to)
    {
        if (from.IsPlayerSide())
            SetPlayerSideKillsProperty();
    }

    /// <summary>
    /// A death on the player's side counts once.
    /// </summary>
    private void OnDie(CloneSide from, CloneSide to)
    {
        if (to.IsPlayerSide())
            SetPlayerSideDeathsProperty();
    }

    public void MakeGunShoot()
    {
        var count = _statisticState.GetGunShootCount();
        _statisticState.SetGunShootCount(count + 1);
    }

    public void SpawnCloneByTrigger()
    {
        var count = _statisticState.GetCloneSpawnable();
        _statisticState.SetCloneSpawnable(count + 1);
    }

    public void AddBuff(Game.Scripts.Buffs.BuffAsset buffAsset)
    {
        var count = _statisticState.GetBuffAdd();
        _statisticState.SetBuffAdd(count + 1);
    }

    /// <summary>
    /// Refreshes currency and quest names; the kill, death, ad and payment counters add one on
    /// their events only.
    /// </summary>
    public void SetAllProperties()
    {
        SetTotalCoinsCountProperty();
        SetTotalGemsCountProperty();
        SetCurrentCoinsCountProperty();
        SetCurrentGemsCountProperty();
        SetLastMiniQuestProperty();
        SetLastMiniQuestStartedProperty();
    }

    private void SetTotalCoinsCountProperty()
    {
        // Total uses the count ever acquired; the current-count setters below use the amount held
        // now, so the total must be counted before them.
        var quantity = GetCountAcquired(InventoryManager.CoinId, _statisticState.GetCurrentCoinsCount(),
            _statisticState.GetTotalCoinsCount());
        _statisticState.SetTotalCoinsCount(quantity);
    }

    private void SetTotalGemsCountProperty()
    {
        var quantity = GetCountAcquired(InventoryManager.GemId, _statisticState.GetCurrentGemsCount(),
            _statisticState.GetTotalGemsCount());
        _statisticState.SetTotalGemsCount(quantity);
    }

    /// <summary>
    /// The stored total plus any rise of the held count over the last stored current count.
    /// </summary>
    private static double GetCountAcquired(string itemId, double lastCount, double lastTotal)
    {
        var gained = InventoryManager.GetItemCount(itemId) - lastCount;
        return gained > 0 ? lastTotal + gained : lastTotal;
    }

    private void SetCurrentCoinsCountProperty()
    {
        var quantity = InventoryManager.GetItemCount(InventoryManager.CoinId);
        _statisticState.SetCurrentCoinsCount(quantity);
    }

    private void SetCurrentGemsCountProperty()
    {
        var quantity = InventoryManager.GetItemCount(InventoryManager.GemId);
        _statisticState.SetCurrentGemsCount(quantity);
    }

    public void SetPlayerSideKillsProperty()
    {
        var killsPlayer = _statisticState.GetPlayerSideKills();
        _statisticState.SetPlayerSideKills(killsPlayer + 1);
    }

    public void SetPlayerSideDeathsProperty()
    {
        var deathsPlayer = _statisticState.GetPlayerSideDeaths();
        _statisticState.SetPlayerSideDeaths(deathsPlayer + 1);
    }

    public void SetRewardedViewedProperty()
    {
        var viewedRewarded = _statisticState.GetInterstitialViewedRewarded();
        _statisticState.SetInterstitialViewedRewarded(viewedRewarded + 1);
    }

    public void SetInterstitialViewedProperty()
    {
        var viewedInterstitial = _statisticState.GetInterstitialViewedRewarded();
        _statisticState.SetInterstitialViewedRewarded(viewedInterstitial + 1);
    }

    public void SetPaymentsProperty()
    {
        var payments = _statisticState.GetPaymentsCount();
        _statisticState.SetPaymentsCount(payments + 1);
    }

    public void SetLastMiniQuestProperty()
    {
        var miniQuestCompleted = GetLastMiniQuestCompleted();
        _statisticState.SetLastMiniQuestCompleted(miniQuestCompleted);
    }

    public string GetLastMiniQuestCompleted()
    {
        var quest = QuestsController.IsAwake ? QuestsController.Instance.Quest : null;
        // With no completed quests (or no quest yet) this yields null, unlike
        // GetLastMiniQuestStarted, which returns an empty string.
        return quest?.GetCompletedMiniQuests().LastOrDefault()?.Name;
    }

    public void SetLastMiniQuestStartedProperty()
    {
        var lastMiniQuestStarted = GetLastMiniQuestStarted();
        _statisticState.SetLastMiniQuestStarted(lastMiniQuestStarted);
    }

    public string GetLastMiniQuestStarted()
    {
        var quest = QuestsController.IsAwake ? QuestsController.Instance.Quest : null;
        var inProgressMiniQuests = quest?.GetInProgressMiniQuests();

        if (inProgressMiniQuests == null || inProgressMiniQuests.Length == 0)
            return string.Empty;

        // The last array element is taken as the one reported.
        var result = inProgressMiniQuests[inProgressMiniQuests.Length - 1];
        return result.Name;
    }

    /// <summary>
    /// The statistics are saved when the game quits.
    /// </summary>
    public override void OnApplicationQuit()
    {
        GeneralPackage.SaveManager.Save();
        base.OnApplicationQuit();
    }

    private void OnDestroy()
    {
        InventoryManager.OnInventoryChanged -= OnInventoryChanged;
        GameEvents.KillDieCloneActions.OnKill -= OnKill;
        GameEvents.KillDieCloneActions.OnDie -= OnDie;
    }
}
