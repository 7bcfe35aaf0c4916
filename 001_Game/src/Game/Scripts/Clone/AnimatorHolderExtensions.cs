namespace Game.Scripts.Clone
{
    public static class AnimatorHolderExtensions
    {
        /// <summary>
        /// Sets the playback speed of the holder's animator; 1 is normal speed.
        /// </summary>
        public static void SetSpeed(this IAnimatorHolder animatorHolder, float speed)
        {
            animatorHolder.GetAnimator().speed = speed;
        }
    }
}
