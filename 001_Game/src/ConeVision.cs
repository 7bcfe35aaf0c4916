using System.Collections.Generic;
using System.Linq;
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

    /// <summary>
    /// Everything in the scene that reacts to being seen listens to this cone.
    /// </summary>
    void Start()
    {
        visionList = FindObjectsOfType<MonoBehaviour>().OfType<IVisionCheck>().ToList();
    }


    public void Update()
    {
        // Recomputes vision every frame, so its cost grows with raycastCount.
        CalculateVision();
    }

    /// <summary>
    /// Casts the rays evenly across the field of view, from its left edge to its right; a ray ends
    /// on what it hits or at the vision distance. The listeners a ray hits are visible: each is
    /// told when it comes into view and when it leaves it.
    /// </summary>
    public void CalculateVision()
    {
        var hits = new List<Vector3>();
        var seen = new HashSet<IVisionCheck>();

        for (int i = 0; i < raycastCount; i++)
        {
            float angle = raycastCount > 1 ? -fieldOfView / 2 + fieldOfView * i / (raycastCount - 1) : 0;
            Vector3 direction = Quaternion.Euler(0, angle, 0) * transform.forward;
            Vector3 end = transform.position + direction * visionDistance;

            if (Physics.Raycast(transform.position, direction, out RaycastHit hit, visionDistance, raycastMask))
            {
                end = hit.point;

                if (hit.collider.GetComponentInParent<IVisionCheck>() is { } visionCheck)
                    seen.Add(visionCheck);
            }

            hits.Add(transform.InverseTransformPoint(end));
        }

        VisibleCount = 0;

        foreach (IVisionCheck visionCheck in visionList)
        {
            bool isSeen = seen.Contains(visionCheck);

            if (isSeen)
                VisibleCount++;

            if (isSeen && visionCheck.IsVisible(this) == false)
                visionCheck.OnVisionEnter(this);
            else if (isSeen == false && visionCheck.IsVisible(this))
                visionCheck.OnVisionLeave(this);
        }

        RegenerateMesh(hits);
    }

    /// <summary>
    /// A fan at the mesh height: the cone's origin, then the rays' ends in local space, one
    /// triangle between each two neighbouring rays.
    /// </summary>
    public void RegenerateMesh(List<Vector3> hits)
    {
        var vertices = new List<Vector3> { new Vector3(0, meshHeight, 0) };
        vertices.AddRange(hits.Select(hit => new Vector3(hit.x, meshHeight, hit.z)));

        var triangles = new List<int>();

        for (int i = 1; i < vertices.Count - 1; i++)
        {
            triangles.Add(0);
            triangles.Add(i);
            triangles.Add(i + 1);
        }

        Mesh mesh = meshFilter.mesh;
        mesh.Clear();
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateNormals();
    }
}
