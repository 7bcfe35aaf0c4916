using Game.Scripts.Buildings;

/// <summary>
/// Debug actions wired to test buttons.
/// </summary>
public static class Test
{
    /// <summary>
    /// Ends the match being played and opens the finish screen; outside a match it does nothing.
    /// </summary>
    public static void TryFinishMap()
    {
        if (GameModeManager.Mode != GameMode.Play)
            return;

        GameModeManager.StartMode(GameMode.Finish);
    }
}
