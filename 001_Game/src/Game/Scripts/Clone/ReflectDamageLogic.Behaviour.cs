using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// The reflect logic sits on the unit's object so it can delay the returned hit in a coroutine.
    /// </summary>
    public partial class ReflectDamageLogic : MonoBehaviour
    {
    }
}
