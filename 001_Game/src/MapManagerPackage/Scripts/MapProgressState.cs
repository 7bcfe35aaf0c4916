/*
 * Two flags recording whether the map has started and finished.
 */
namespace MapManagerPackage.Scripts
{
    public class MapProgressState
    {
        public bool IsMapStarted;
        public bool IsMapFinished;
    }
}
