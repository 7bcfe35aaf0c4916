
namespace Game.Scripts.Buffs
{
    /// <summary>
    /// One-off cannon shot buff, configured by ShotCannonBuffAsset.
    /// </summary>
    public class ShotCannonBuff : Buff
    {
        private ShotCannonBuffAsset _shotCannonBuffAsset;
        public override bool IsFinished { get; }

        public override void Activate()
        {
        }

        public override void Deactivate()
        {
        }
    }
}
