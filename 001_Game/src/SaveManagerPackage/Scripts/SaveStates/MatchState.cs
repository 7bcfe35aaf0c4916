using System;
using System.Collections.Generic;
using Game.Scripts.Clone;

namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Saved match: kill and death counts of the player and enemy sides, the enemy on each side,
    /// and the wording the kill feed puts between names.
    /// </summary>
    [Serializable]
    public class MatchState : ISaveState
    {
        public SideStatisticMatchState Player = new SideStatisticMatchState();
        public SideStatisticMatchState Enemy = new SideStatisticMatchState();
        /// <summary>
        /// Keyed by side; a side without an entry has no name to show.
        /// </summary>
        public Dictionary<CloneSide, EnemyMatchState> Enemies = new Dictionary<CloneSide, EnemyMatchState>();
        /// <summary>
        /// Put between the killer's and the victim's names in the kill feed.
        /// </summary>
        public string Verb = "killed";
        /// <summary>
        /// Put between the captured side's name and "captured by".
        /// </summary>
        public string HasBeen = "has been";

        public string GetEnemyName(CloneSide side)
        {
            return Enemies[side].Name;
        }
    }
}
