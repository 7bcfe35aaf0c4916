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
        /// The player's own deaths, apart from its side's.
        /// </summary>
        public int PlayerDeaths;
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

        /// <summary>
        /// Zeroes both sides' kills and deaths and the player's deaths, the tallies the finish
        /// screen shows, so the next match starts from nothing. The side objects are kept, so views holding them stay bound.
        /// </summary>
        public void ClearRewards()
        {
            Player.Kills = 0;
            Player.Deaths = 0;
            Enemy.Kills = 0;
            Enemy.Deaths = 0;
            PlayerDeaths = 0;
        }

        public string GetEnemyName(CloneSide side)
        {
            return Enemies[side].Name;
        }
    }
}
