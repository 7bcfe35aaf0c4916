/*
 * Map progress stages: none, start menu, play, lose and win.
 */
namespace MapManagerPackage.Scripts
{
    public enum MapProgressType
    {
        None = 0,
        StartMenu = 1,
        Play = 2,
        Lose = 3,
        Win = 4,
    }
}
