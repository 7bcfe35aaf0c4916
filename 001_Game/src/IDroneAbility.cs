/*
 * Contract for anything exposing DroneAIData through a read-only DroneData property.
 */
using Game.Scripts.Clone.AI;

public interface IDroneAbility
{
    public DroneAIData DroneData { get; }
}
