namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Finishes immediately, so it is removed on the first end check after being added.
    /// </summary>
    public class GiveRewardBuff : Buff
    {
        private GiveRewardBuffAsset _giveRewardBuffAsset;
        
        public override bool IsFinished => true;

        public override void Activate() {}

        public override void Deactivate() {}
    }
}
