using UnityEngine;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Data assets loaded from Resources by their type's name on first use.
    /// </summary>
    public static class ResourcesData
    {
        private static BuffLibrary _buffLibrary;

        public static BuffLibrary BuffLibrary
        {
            get
            {
                if (_buffLibrary == null)
                    _buffLibrary = Resources.Load<BuffLibrary>(nameof(BuffLibrary));

                return _buffLibrary;
            }
        }
    }
}
