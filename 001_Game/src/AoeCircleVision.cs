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

    public void UpdateExternalCircle(float value)
    {
    }

    public void UpdateInsideCircle(float value)
    {
    }
}
