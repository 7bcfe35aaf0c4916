using Game.Scripts.Clone;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// One-off cannon shot buff, configured by ShotCannonBuffAsset.
    /// The cannon fires for the player's side, and the buff is over once the shot is.
    /// </summary>
    public class ShotCannonBuff : Buff
    {
        private ShotCannonBuffAsset _shotCannonBuffAsset;
        public override bool IsFinished => CannonShotController.Instance.IsDuringShot == false;

        public override void Activate()
        {
            CannonShotController.Instance.Play(CloneSide.Player);
        }

        /// <summary>
        /// The shot ends by itself, so there is nothing to undo.
        /// </summary>
        public override void Deactivate()
        {
        }
    }
}
