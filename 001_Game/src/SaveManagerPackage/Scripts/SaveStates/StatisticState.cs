/*
 * Keeps analytics totals in private serialized fields, so Unity's serializer saves and restores
 * them while other code reaches them only through the Get/Set pairs below. Every setter stores its
 * value as given, with no check, clamp or accumulation. A caller that counts up must therefore
 * read the value, add to it and set the sum back: a getter returning 4 is followed by a set of 5.
 */
using System;
using UnityEngine;

namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Saved totals for analytics: play time, currencies, kills and deaths, ads, payments and the
    /// last mini quests.
    /// </summary>
    [Serializable]
    public class StatisticState : ISaveState
    {
        /// <summary>
        /// Seconds played over all sessions.
        /// </summary>
        [SerializeField] private float _totalPlayTime;
        /// <summary>
        /// The last play-time threshold, in seconds, that was reported.
        /// </summary>
        [SerializeField] private int _lastTotalPlayTimeStatsSent;
        [SerializeField] private int _gunShootCount;
        [SerializeField] private int _cloneSpawnable;
        [SerializeField] private int _buffAdd;
        /// <summary>
        /// The coin and gem counts are doubles, unlike the int tallies, so they can hold fractional
        /// amounts and values beyond the int range.
        /// </summary>
        [SerializeField] private double _totalCoinsCount;
        [SerializeField] private double _totalGemsCount;
        [SerializeField] private double _currentCoinsCount;
        [SerializeField] private double _currentGemsCount;
        [SerializeField] private int _playerSideKills;
        [SerializeField] private int _playerSideDeaths;
        [SerializeField] private int _interstitialViewedRewarded;
        [SerializeField] private int _paymentsCount;
        /// <summary>
        /// These two strings have setters but no getters here, so in this class only serialization
        /// reads them back.
        /// </summary>
        [SerializeField] private string _lastMiniQuestCompleted;
        [SerializeField] private string _lastMiniQuestStarted;

        public float GetTotalPlayTime() => _totalPlayTime;
        public void SetTotalPlayTime(float value) => _totalPlayTime = value;

        /// <summary>
        /// This is kept apart from the total play time. The total is float seconds that keep
        /// growing, while this int stays at the last reported threshold until a caller sets a new
        /// one.
        /// </summary>
        public int GetLastTotalPlayTimeStatsSent() => _lastTotalPlayTimeStatsSent;
        public void SetLastTotalPlayTimeStatsSent(int value) => _lastTotalPlayTimeStatsSent = value;

        public int GetGunShootCount() => _gunShootCount;
        public void SetGunShootCount(int value) => _gunShootCount = value;

        public int GetCloneSpawnable() => _cloneSpawnable;
        public void SetCloneSpawnable(int value) => _cloneSpawnable = value;

        public int GetBuffAdd() => _buffAdd;
        public void SetBuffAdd(int value) => _buffAdd = value;

        /// <summary>
        /// Each currency has a total and a current figure. They are stored independently, so
        /// setting one never changes the other.
        /// </summary>
        public double GetTotalCoinsCount() => _totalCoinsCount;
        public double GetTotalGemsCount() => _totalGemsCount;
        public double GetCurrentCoinsCount() => _currentCoinsCount;
        public double GetCurrentGemsCount() => _currentGemsCount;

        public void SetTotalCoinsCount(double value) => _totalCoinsCount = value;
        public void SetTotalGemsCount(double value) => _totalGemsCount = value;
        public void SetCurrentCoinsCount(double value) => _currentCoinsCount = value;
        public void SetCurrentGemsCount(double value) => _currentGemsCount = value;

        public int GetPlayerSideKills() => _playerSideKills;
        public void SetPlayerSideKills(int value) => _playerSideKills = value;

        public int GetPlayerSideDeaths() => _playerSideDeaths;
        public void SetPlayerSideDeaths(int value) => _playerSideDeaths = value;

        public int GetInterstitialViewedRewarded() => _interstitialViewedRewarded;
        public void SetInterstitialViewedRewarded(int value) => _interstitialViewedRewarded = value;

        public int GetPaymentsCount() => _paymentsCount;
        public void SetPaymentsCount(int value) => _paymentsCount = value;

        public void SetLastMiniQuestCompleted(string value) => _lastMiniQuestCompleted = value;
        public void SetLastMiniQuestStarted(string value) => _lastMiniQuestStarted = value;
    }
}
