using System.Collections;
using UnityEngine;

public class AoeCircleVision : MonoBehaviour
{
    /// <summary>
    /// Inner circle transform, kept separate from the outer circle.
    /// </summary>
    [SerializeField] private Transform _insideCircle;

    private float _radius;
    private float _duration;

    /// <summary>
    /// The outer circle covers the attack's radius; once run, the inner one grows to it over the
    /// duration.
    /// </summary>
    public void Init(float radius, float duration)
    {
        _radius = radius;
        _duration = duration;
        UpdateExternalCircle(radius);
    }

    /// <summary>
    /// Shows the warning circle and fills it from the centre.
    /// </summary>
    public void Run()
    {
        gameObject.SetActive(true);
        StartCoroutine(FillInsideCircle());
    }

    private IEnumerator FillInsideCircle()
    {
        for (float time = 0; time < _duration; time += Time.deltaTime)
        {
            UpdateInsideCircle(_radius * time / _duration);
            yield return null;
        }

        UpdateInsideCircle(_radius);
    }

    /// <summary>
    /// The outer circle, this object, spans the radius given.
    /// </summary>
    public void UpdateExternalCircle(float value)
    {
        transform.localScale = new Vector3(value * 2, transform.localScale.y, value * 2);
    }

    /// <summary>
    /// The inner circle spans the radius given, as a share of the outer circle it sits in.
    /// </summary>
    public void UpdateInsideCircle(float value)
    {
        float share = _radius > 0 ? value / _radius : 0;
        _insideCircle.localScale = new Vector3(share, _insideCircle.localScale.y, share);
    }
}
