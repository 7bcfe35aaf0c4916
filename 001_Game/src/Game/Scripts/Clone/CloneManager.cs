using System.Collections.Generic;
using Game.Scripts.Controllers;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Hands out nav mesh priorities in rotation: 1, 2, ... 49, then back to 1; 0 is reserved for
    /// idle units. Also hands out the clones' auto numbers and keeps the living clones.
    /// </summary>
    public static partial class CloneManager
    {
        private const int MaxNavMeshWorkPriority = 49;
        private const int MinNavMeshWorkPriority = 1;
        public const int FreeIdleNavMeshPriority = 0;

        private static int _currentNavMeshWorkPriority;
        /// <summary>
        /// Auto numbers handed back by dead clones, given out again before new ones.
        /// </summary>
        private static readonly SortedSet<int> _freeAutoNumbers = new SortedSet<int>();
        private static int _lastAutoNumber;

        static CloneManager()
        {
            GameEvents.KillDieCloneActions.OnGetCloneAutoNumber += ReleaseAutoNumber;
        }

        /// <summary>
        /// The lowest number no living clone holds, starting at 1.
        /// </summary>
        public static int TakeAutoNumber()
        {
            if (_freeAutoNumbers.Count == 0)
            {
                return ++_lastAutoNumber;
            }

            int number = _freeAutoNumbers.Min;
            _freeAutoNumbers.Remove(number);
            return number;
        }

        private static void ReleaseAutoNumber(int number)
        {
            _freeAutoNumbers.Add(number);
        }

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
