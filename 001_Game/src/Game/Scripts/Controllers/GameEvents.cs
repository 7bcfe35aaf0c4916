using System;
using Game.Scripts.Clone;

namespace Game.Scripts.Controllers
{
    /// <summary>
    /// Game-wide events that no single object owns, grouped by what raises them. Subscribers must unsubscribe,
    /// since the static delegates outlive scenes.
    /// </summary>
    public static class GameEvents
    {
        public static class MiningQuest
        {
            public static Action OnReachNewTower;
        }

        public static class Collected
        {
            /// <summary>
            /// Raised after a mining block is destroyed.
            /// </summary>
            public static Action OnAfterBlockDestroy;
        }

        public static class KillDieCloneActions
        {
            /// <summary>
            /// Killer's side, then the killed unit's side.
            /// </summary>
            public static Action<CloneSide, CloneSide> OnKill;
            public static Action<CloneSide, CloneSide> OnDie;
            public static Action<CloneSide> OnCloneDied;
            /// <summary>
            /// Hands a dead clone's auto number back, so it can be given out again.
            /// </summary>
            public static Action<int> OnGetCloneAutoNumber;
        }

        public static class PlayerSignals
        {
            public static Action<bool> OnEnableOrDisable;
            public static Action OnRefreshStats;
        }
    }
}
