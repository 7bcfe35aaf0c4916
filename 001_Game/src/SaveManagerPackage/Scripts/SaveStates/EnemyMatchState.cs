/*
 * Saved enemy match data: name, armor and avatar icon indices, and brain state.
 */
using System;

namespace SaveManagerPackage.Scripts.SaveStates
{
    [Serializable]
    public class EnemyMatchState : ISaveState
    {
        public string Name;
        public int ArmorIndex;
        public int AvatarIconIndex;
        public EnemyBrainState BrainState;
    }
}
