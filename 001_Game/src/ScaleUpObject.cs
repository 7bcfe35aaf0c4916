using System.Collections.Generic;
using GeneralPackage.Buildings.Main.Scripts;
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

    public void ScaleUpAndDown()
    {
    }

    public void ScaleUp()
    {
    }

    public void ScaleDown()
    {
    }

    public void ForceScaleUp()
    {
    }
    
    public void ForceScaleDown()
    {
    }

    public void ClearScaleUpAndDown()
    {
    }
    
    private void OnScaleUpComplete()
    {
    }

    private void OnScaleDownComplete()
    {
    }

    private void UpdateVisibility(bool isActive)
    {
    }
}
