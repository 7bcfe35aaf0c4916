using System.Collections.Generic;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common.Pool;
using UnityEngine;

public class ScaleUpObject : MonoBehaviour
{
    [SerializeField] private float _timeScaleUp;
    /// <summary>
    /// Start scale of the scale-up; scale-down is expected to return here.
    /// </summary>
    [SerializeField] private Vector3 _fromScaleUp;
    /// <summary>
    /// End scale that the scale-up reaches after _timeScaleUp seconds.
    /// </summary>
    [SerializeField] private Vector3 _toScaleUp;
    /// <summary>
    /// Maps the tween progress from 0 to 1 onto the scale, so its shape sets the easing.
    /// </summary>
    [SerializeField] private AnimationCurve _animationCurve;
    [SerializeField] private bool _isHide;
    /// <summary>
    /// Objects whose visibility is toggled together with this scale effect.
    /// </summary>
    [SerializeField] private List<GameObject> _hideObjects;
    [SerializeField] private CustomEffectData _scaleUpEffectData;

    /// <summary>
    /// Set while a scale-up should turn into a scale-down once it completes.
    /// </summary>
    private bool _isScaleUpAndDown;

    /// <summary>
    /// One pulse: up to the end scale, then back down.
    /// </summary>
    public void ScaleUpAndDown()
    {
        ScaleUp();
        _isScaleUpAndDown = true;
    }

    public void ScaleUp()
    {
        LeanTween.cancel(gameObject);
        _isScaleUpAndDown = false;
        UpdateVisibility(true);

        transform.localScale = _fromScaleUp;
        LeanTween.scale(gameObject, _toScaleUp, _timeScaleUp).setEase(_animationCurve).setOnComplete(OnScaleUpComplete);
    }

    public void ScaleDown()
    {
        LeanTween.cancel(gameObject);
        _isScaleUpAndDown = false;

        LeanTween.scale(gameObject, _fromScaleUp, _timeScaleUp).setEase(_animationCurve).setOnComplete(OnScaleDownComplete);
    }

    /// <summary>
    /// Jumps to the end scale at once, without a tween.
    /// </summary>
    public void ForceScaleUp()
    {
        LeanTween.cancel(gameObject);
        _isScaleUpAndDown = false;
        transform.localScale = _toScaleUp;
        UpdateVisibility(true);
    }
    
    /// <summary>
    /// Jumps back to the start scale at once, without a tween.
    /// </summary>
    public void ForceScaleDown()
    {
        LeanTween.cancel(gameObject);
        _isScaleUpAndDown = false;
        transform.localScale = _fromScaleUp;
        OnScaleDownComplete();
    }

    /// <summary>
    /// A running pulse stops at the end scale instead of going back down.
    /// </summary>
    public void ClearScaleUpAndDown()
    {
        _isScaleUpAndDown = false;
    }
    
    private void OnScaleUpComplete()
    {
        if (_scaleUpEffectData.Effect != null)
        {
            PoolController.Instance.CreateEffectByPosition(transform.position, _scaleUpEffectData);
    }

        if (_isScaleUpAndDown)
        {
            ScaleDown();
        }
    }

    /// <summary>
    /// With _isHide, the objects are hidden once the scale is back down.
    /// </summary>
    private void OnScaleDownComplete()
    {
        if (_isHide)
        {
            UpdateVisibility(false);
        }
    }

    private void UpdateVisibility(bool isActive)
    {
        foreach (var hideObject in _hideObjects)
        {
            hideObject.SetActive(isActive);
    }
}
}
