using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// The holder lives on the unit's object so it can run the coroutines that follow each trigger.
    /// </summary>
    public partial class TriggerAnimatorHolder : MonoBehaviour
    {
    }
}
