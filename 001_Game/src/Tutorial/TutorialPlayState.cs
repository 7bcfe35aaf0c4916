namespace Tutorial
{
    /// <summary>
    /// Whether TutorialController is playing a sequence right now.
    /// </summary>
    public enum TutorialPlayState
    {
        NONE,
        PLAY,
    }
}
