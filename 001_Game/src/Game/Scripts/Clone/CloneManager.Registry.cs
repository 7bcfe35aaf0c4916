using System.Collections.Generic;

namespace Game.Scripts.Clone
{
    public static partial class CloneManager
    {
        private static readonly List<Clone> _clones = new List<Clone>();

        /// <summary>
        /// The clones alive in the scene, in the order they were initialised.
        /// </summary>
        public static IReadOnlyList<Clone> GetClones() => _clones;

        public static void Register(Clone clone)
        {
            _clones.Add(clone);
        }

        public static void Unregister(Clone clone)
        {
            _clones.Remove(clone);
        }
    }
}
