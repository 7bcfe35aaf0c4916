using System.Collections.Generic;
using UnityEngine;

public class ConeVision : MonoBehaviour
{
    [SerializeField] private float visionDistance;
    [SerializeField] private float fieldOfView;
    [SerializeField] private LayerMask raycastMask;

    [Space]
    [SerializeField] private MeshFilter meshFilter;
    /// <summary>
    /// Number of rays across fieldOfView; more rays give a smoother cone mesh.
    /// </summary>
    [SerializeField] private int raycastCount;
    [SerializeField] private float meshHeight;

    /// <summary>
    /// Public so other code can read the latest count of visible targets.
    /// </summary>
    public int VisibleCount;

    List<IVisionCheck> visionList;

    void Start()
    {
    }


    public void Update()
    {
        // Recomputes vision every frame, so its cost grows with raycastCount.
        CalculateVision();
    }

    public void CalculateVision()
    {
    }

    public void RegenerateMesh(List<Vector3> hits)
    {
    }
}
