namespace Game.Scripts.Clone
{
    /// <summary>
    /// Hands out nav mesh priorities in rotation: 1, 2, ... 49, then back to 1; 0 is reserved for
    /// idle units.
    /// </summary>
    public static class CloneManager
    {
        private const int MaxNavMeshWorkPriority = 49;
        private const int MinNavMeshWorkPriority = 1;
        public const int FreeIdleNavMeshPriority = 0;

        private static int _currentNavMeshWorkPriority;

        public static int GetNavMeshPriority()
        {
            if (++_currentNavMeshWorkPriority > MaxNavMeshWorkPriority)
            {
                _currentNavMeshWorkPriority = MinNavMeshWorkPriority;
            }

            return _currentNavMeshWorkPriority;
        }
    }
}
