using System.Collections.Generic;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// The renderers of a model whose materials are driven together, set on the prefab.
    /// </summary>
    public class HierarchyMaterialControl : MonoBehaviour
    {
        [SerializeField] private List<Renderer> _renderers;

        public List<Renderer> Renderers => _renderers;
    }
}
