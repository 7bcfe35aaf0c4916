using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// The arena's mining controller, placed in the scene and referenced by the Arena.
    /// </summary>
    public class MiningController : MonoBehaviour
    {
    }
}
