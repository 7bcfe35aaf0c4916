namespace Game.Scripts.Clone
{
    public static class CloneSideExtensions
    {
        /// <summary>
        /// Player and Hell fight on the player's side; the enemy sides and the boss fight against
        /// it.
        /// </summary>
        public static bool IsPlayerSide(this CloneSide side)
        {
            return side == CloneSide.Player || side == CloneSide.Hell;
        }
    }
}
