using Game.Scripts.Local_Control;
using GeneralPackage.Scripts.Ads;
using UnityEngine;
using Game.Scripts.Main_manager;
using GeneralPackage.Scripts.RemoteConfigs;
using GeneralPackage.Scripts.TrackerByLead_Management;
using MapManagerPackage.Scripts.Input.Actions;

public class AdsInterstitialTriggers : MonoBehaviour
{
    private long _timeAfterLastRVToShowInterstitial;
    private float _timeIdle;
    private float _currentTimeIdle;
    private float _delayTryCallInterstitial;
    private float _currentDelayTryCallInterstitial;

    private void Awake()
    {
        _timeAfterLastRVToShowInterstitial = RemoteConfig.TimeAfterLastRVShowToCallInterstitial;
        
        _timeIdle = RemoteConfig.InterstitialTriggerNotPlayerInputTimeIdle;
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
        // Session time only grows, so once past the threshold this trigger calls
        // TryCallInterstitial every frame.
        var timeSinceLLastAppOpenAd = Mgr.Adjust.SecondsInCurrentSession;
        if (timeSinceLLastAppOpenAd < _timeAfterLastRVToShowInterstitial) return;
        
        TryCallInterstitial();
    }

    private void UpdateNotPlayerInputTrigger()
    {
        if (InputController.Instance.IsHolding)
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
            return;
        }
        
        AdManager.Instance.ShowInterstitialAd();
    }
}
