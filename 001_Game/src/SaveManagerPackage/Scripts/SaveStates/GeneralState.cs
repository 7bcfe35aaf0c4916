/*
 * Saved general data: save version, GDPR consent, three ad switches, player name and a rate-us
 * flag.
 */
using System;

namespace SaveManagerPackage.Scripts.SaveStates
{
    [Serializable]
    public class GeneralState : ISaveState
    {
        public int CurrentSaveVersion;
        public bool IsGDPRAccepted;
        public bool IsAdsDisabled;
        public bool IsInterstitialAdsDisabled;
        public bool IsBannerAdsDisabled;
        public string PlayerName;
        public bool IsWasRateUs;
    }
}
