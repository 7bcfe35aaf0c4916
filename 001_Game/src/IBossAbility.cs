/*
 * Contract for anything exposing BossAIData through a read-only BossData property.
 */
using Game.Scripts.Clone.AI;

public interface IBossAbility
{
    public BossAIData BossData { get; }
}
