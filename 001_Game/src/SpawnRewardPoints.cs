/*
 * Supplies the spawn point transforms under this object, leaving out its own transform.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpawnRewardPoints : MonoBehaviour
{
    [SerializeField] private List<Transform> _points;
    private List<Transform> _correctPoints;

    public List<Transform> Points => GetCorrectPoints();

    /// <summary>
    /// The points are this object's transforms in its hierarchy.
    /// </summary>
    public void Init()
    {
        _points = GetComponentsInChildren<Transform>().ToList();
        _correctPoints = null;
    }

    /// <summary>
    /// The list is built on the first read and then cached. Init resets the cache so the next read
    /// rebuilds it from the refreshed list.
    /// </summary>
    private List<Transform> GetCorrectPoints() => _correctPoints ??= _points.Where(i => i.gameObject != gameObject).ToList();
}
