using UnityEngine;

namespace Game.Scripts.Buffs
{

    /// <summary>
    /// Buff that heals the player to full as it starts; it does not finish by itself, only on its time.
    /// </summary>
    public class AidKitBuff : Buff
    {
        private AidKitBuffAsset _aidKitBuffAsset;

        public override bool IsFinished => false;

        public override void Activate()
        {
            var health = Object.FindObjectOfType<Player>().Data.Health;

            if (health.HasHp)
                health.Add(health.MaxHp);
        }

        public override void Deactivate()
        {
        }
    }
}
