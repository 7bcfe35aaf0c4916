namespace Game.Scripts.Buffs
{

    /// <summary>
    /// Buff that never finishes on its own and has no effect on activation or deactivation.
    /// </summary>
    public class AidKitBuff : Buff
    {
        private AidKitBuffAsset _aidKitBuffAsset;

        public override bool IsFinished => false;

        public override void Activate()
        {
        }

        public override void Deactivate()
        {
        }
    }
}
