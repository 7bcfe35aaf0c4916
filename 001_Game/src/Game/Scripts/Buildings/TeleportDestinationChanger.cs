/*
 * Clears the player's teleport destination when the player's beacon leaves this trigger while its
 * destination equals the configured type. Other units are ignored. After the reset,
 * destination-following views such as the second floor hide.
 */
namespace Game.Scripts.Buildings
{
    using Game.Scripts.Clone;
    using UnityEngine;

    public class TeleportDestinationChanger : MonoBehaviour
    {
        [SerializeField] private TeleportDestinationType _teleportDestinationType;
        
        private void OnTriggerExit(Collider other)
        {
            if (other.TryGetComponent(out TeleportBeacon beacon) == false)
                return;
            
            if (beacon.Unit is Player)
            {
                // Leaving with any other destination keeps it, so only the matching area resets
                // it.
                if (beacon.Unit.Data.TeleportDestinationType == _teleportDestinationType)
                    TeleportObject(beacon);
            }
        }

        private void TeleportObject(TeleportBeacon beacon)
        {
            EndTeleportPlayer(beacon);
        }

        private void EndTeleportPlayer(TeleportBeacon beacon)
        {
            beacon.Unit.Data.SetTeleportDestinationType(TeleportDestinationType.None);
        }
    }
}
