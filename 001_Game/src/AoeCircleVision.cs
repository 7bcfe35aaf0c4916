using UnityEngine;

public class AoeCircleVision : MonoBehaviour
{
    /// <summary>
    /// Inner circle transform, kept separate from the outer circle.
    /// </summary>
    [SerializeField] private Transform _insideCircle;

    public void UpdateExternalCircle(float value)
    {
    }

    public void UpdateInsideCircle(float value)
    {
    }
}
