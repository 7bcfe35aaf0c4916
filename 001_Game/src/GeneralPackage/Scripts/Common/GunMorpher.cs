/*
 * Slides the meshes of a set of MeshFilters along a line and back by rewriting their vertices. The
 * first access to Originals copies each filter's vertices, and every frame of a morph starts from
 * those copies, so offsets never pile up. MorphFire tweens the offset from the from point to the
 * to point, MorphGather goes the other way, and Reset writes the copies back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    public class GunMorpher : MonoBehaviour
    {
        [SerializeField] private float time;
        [SerializeField] private float size;
        [SerializeField] private Vector3 from;
        [SerializeField] private Vector3 to;
        [SerializeField] private List<MeshFilter> filters;

        /// <summary>
        /// Lazy, so the vertices are captured the first time a morph or Reset needs them; anything
        /// done to the meshes before then becomes part of the stored shape.
        /// </summary>
        private List<Vector3[]> Originals
        {
            get
            {
                if (!_isInit)
                    InitOriginals();

                return _originals;
            }
        }
        
        private List<Vector3[]> _originals;
        private bool _isInit;

        private void InitOriginals()
        {
            _isInit = true;
            _originals = new List<Vector3[]>();
            foreach (MeshFilter filter in filters)
            {
                Vector3[] verticies = filter.mesh.vertices;
                _originals.Add(verticies);
            }
        }

        public IEnumerator MorphFire()
        {
            var originals = Originals;
            // The offset scales the point between from and to by this distance. With from at zero,
            // to at (0, 0, 1) and size 2, dist is 2, and at the tween's midpoint each vertex moves
            // by (0, 0, 1).
            float dist = Vector3.Distance(from, to) * size;

            for (int i = 0; i < filters.Count; i++)
            {
                StartCoroutine(MorphCrt(time, from, to, dist));
            }
            
            yield break;
        }

        public IEnumerator MorphGather()
        {
            var originals = Originals;
            float dist = Vector3.Distance(from, to) * size;

            for (int i = 0; i < filters.Count; i++)
            {
                StartCoroutine(MorphCrt(time, to, from, dist));
            }
            
            yield break;
        }
        
        public void Reset()
        {
            var originals = Originals;
            for (int i = 0; i < filters.Count; i++)
            {
                Mesh mesh = filters[i].mesh;
                Vector3[] verticies = originals[i];
                List<Vector3> vertex = new List<Vector3>();

                for (int j = 0; j < verticies.Length; j++)
                {
                    Vector3 v = verticies[j];
                    vertex.Add(v);
                }
                mesh.SetVertices(vertex);
                mesh.RecalculateBounds();
                mesh.RecalculateNormals();
            }
        }

        private IEnumerator MorphCrt(float time, Vector3 from, Vector3 to, float dist)
        {
            // LeanTween drives f from 0 to 1 over time seconds; this coroutine itself ends at
            // once, so callers do not wait for the tween.
            LeanTween.value(this.gameObject, f =>
            {
                for (int i = 0; i < filters.Count; i++)
                {
                    Mesh mesh = filters[i].mesh;
                    Vector3[] verticies = Originals[i];
                    List<Vector3> vertex = new List<Vector3>();
                
                    for (int j = 0; j < verticies.Length; j++)
                    {
                        var v = verticies[j];
                        // The same offset is added to every vertex, so the mesh moves as a whole
                        // without changing shape.
                        v += Vector3.Lerp(from, to, f) * dist;
                        vertex.Add(v);
                    }
                    mesh.SetVertices(vertex);
                    mesh.RecalculateBounds();
                    mesh.RecalculateNormals();
                }
            }, 0, 1.0f, time);
            
            yield break;
        }
    }
}
