using System;

namespace Game.Scripts.Clone.AI.Abilities
{
    /// <summary>
    /// One step an ability plays, such as showing an effect or dealing damage.
    /// </summary>
    [Serializable]
    public abstract class AbilityInstruction
    {
        public abstract void Play();
    }
}
