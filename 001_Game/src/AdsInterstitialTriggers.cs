using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common;
using MapManagerPackage.Scripts.UI;
using UnityEngine;

public class AdsInterstitialTriggers : MonoBehaviour
{
    private long _timeAfterLastRVToShowInterstitial;
    private float _timeIdle;
    private float _currentTimeIdle;
    private float _delayTryCallInterstitial;
    private float _currentDelayTryCallInterstitial;

    private void Awake()
    {
        var adsSettings = GeneralSettings.Instance.AdsSettings;
        _timeAfterLastRVToShowInterstitial = adsSettings.TimeAfterLastRVToShowInterstitial;
        
        _timeIdle = adsSettings.TimeIdleToCallInterstitial;
        // The idle time is reused as the gap between interstitial attempts.
        _delayTryCallInterstitial = _timeIdle;
    }

    private void Update()
    {
        UpdateTimeAfterAdsTrigger();
        UpdateNotPlayerInputTrigger();
    }
    
    private void UpdateTimeAfterAdsTrigger()
    {
        // Counted from the last rewarded video, or from the session's start before one; once past
        // the threshold this trigger calls TryCallInterstitial every frame.
        var timeSinceLastRewardedVideo = Time.realtimeSinceStartup - (AdsController.Instance.AdsRewardedLogic?.LastVideoTime ?? 0);
        if (timeSinceLastRewardedVideo < _timeAfterLastRVToShowInterstitial) return;
        
        TryCallInterstitial();
    }

    private void UpdateNotPlayerInputTrigger()
    {
        // The player holds the joystick while either of its axes is off centre.
        if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
        {
            ResetTimeIdle();
            return;
        }

        // The idle counter is not reset after calling, so attempts repeat each frame until the
        // player holds again.
        if (_currentTimeIdle >= _timeIdle)
        {
            TryCallInterstitial();
            return;
        }
        
        _currentTimeIdle += Time.deltaTime;
    }
    
    private void ResetTimeIdle()
    {
        _currentTimeIdle = 0;
    }

    private void OnCallbackInterstitial()
    {
        _currentDelayTryCallInterstitial = 0;
    }

    private void TryCallInterstitial()
    {
        // The gap counter resets only in OnCallbackInterstitial; both triggers add deltaTime in
        // one frame, so it fills twice as fast.
        if (_currentDelayTryCallInterstitial < _delayTryCallInterstitial)
        {
            _currentDelayTryCallInterstitial += Time.deltaTime;
            // The countdown on screen shows the time left before the interstitial is called.
            InterstitialAdsTimerUI.Instance.Show(_delayTryCallInterstitial - _currentDelayTryCallInterstitial);
            return;
        }
        
        AdsController.Instance.AdsInterstitialLogic?.ShowInterstitialIfPossible(OnCallbackInterstitial, nameof(AdsInterstitialTriggers));
    }
}
