/*
 * Marks an object as teleportable and names the unit whose data teleports update.
 */
namespace Game.Scripts.Buildings
{
    using Game.Scripts.Clone;
    using UnityEngine;

    public class TeleportBeacon : MonoBehaviour
    {
        public Unit Unit => _unit;
        
        [SerializeField] private Unit _unit;
    }
}
