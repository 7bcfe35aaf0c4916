/*
 * Drives a resource amount that stays between 0 and 1 while started. Each frame, Update advances
 * two curve clocks, each clamped to its curve's last key time. It then adds the count curve's
 * value times the multiplier and the frame time, and adds the delay curve's value times the frame
 * time before clamping to 0..1. Callers read the amount scaled by a max value. EndChangeSpeed and
 * Clear reset both clocks but keep the accumulated amount.
 */
using UnityEngine;

public class SpendResourceSpeedController : MonoBehaviour
{
    [SerializeField] private float _resourceFactorFromMaxValue;
    [SerializeField] private AnimationCurve ResourceCountCurve;
    [SerializeField] private AnimationCurve DelaySpendResourcesCurve;

    private int _resourceCountMultiplier;
    private float _currentResourceCount;
    private float _currentDelaySpendResourcesTime;
    private float _delaySpendResourcesMaxTime;
    private float _currentResourceCountTime;
    private float _currentDelaySpendResources;
    private float _resourceCountMaxTime;
    private bool _isStart;
    public bool IsStart
    {
        get => _isStart;
        private set => _isStart = value;
    }
    public float CurrentDelaySpendResources => _currentDelaySpendResources;

    private void Awake()
    {
        _currentResourceCountTime = 0;
        _currentDelaySpendResourcesTime = 0;
        CachedEndTimes();
    }

    private void Update()
    {
        if(!_isStart)
            return;

        var delta = Time.deltaTime;

        // Clamping holds each clock at its curve's final key, so from then on that key's value
        // applies every frame.
        _currentResourceCountTime = Mathf.Clamp(_currentResourceCountTime + delta, 0, _resourceCountMaxTime);
        _currentDelaySpendResourcesTime = Mathf.Clamp(_currentDelaySpendResourcesTime + delta, 0, _delaySpendResourcesMaxTime);
        
        UpdateResourceCount(delta);
        UpdateDelaySpendResources(delta);
    }

    public double GetCurrentResourceCountFromMaxValue(double maxValue)
    {
        // For example, amount 0.5, maxValue 200 and factor 0.1 give 0.5 * 20 = 10.
        return _currentResourceCount * (maxValue * _resourceFactorFromMaxValue);
    }

    public void SetResourceCountMultiplier(int multiplier)
    {
        _resourceCountMultiplier = multiplier;
    }

    public void StartChangeSpeed()
    {
        _isStart = true;
    }

    public void EndChangeSpeed()
    {
        _isStart = false;
        Clear();
    }

    public void Clear()
    {
        _currentResourceCountTime = 0;
        _currentDelaySpendResourcesTime = 0;
        CachedEndTimes();
    }

    private void CachedEndTimes()
    {
        _resourceCountMaxTime = GetCurveLastTime(ResourceCountCurve);
        _delaySpendResourcesMaxTime = GetCurveLastTime(DelaySpendResourcesCurve);
    }
    
    private void UpdateResourceCount(float deltaTime)
    {
        _currentResourceCount +=
            ResourceCountCurve.Evaluate(_currentResourceCountTime) * _resourceCountMultiplier * deltaTime;
    }

    private void UpdateDelaySpendResources(float deltaTime)
    {
        // Negative curve values lower the amount. The clamp keeps it within 0..1, so any overshoot
        // is dropped.
        _currentDelaySpendResources = DelaySpendResourcesCurve.Evaluate(_currentDelaySpendResourcesTime) * deltaTime;
        _currentResourceCount = Mathf.Clamp(_currentResourceCount + _currentDelaySpendResources, 0, 1);
    }

    private float GetCurveLastTime(AnimationCurve animationCurve)
    {
        // The curve needs at least one key, or there is no last element to index.
        return animationCurve.keys[animationCurve.keys.Length - 1].time;
    }
}
