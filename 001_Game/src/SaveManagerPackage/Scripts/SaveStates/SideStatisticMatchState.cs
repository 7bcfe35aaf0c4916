/*
 * Saved kill and death counts for a match statistic.
 */
using System;

namespace SaveManagerPackage.Scripts.SaveStates
{
    [Serializable]
    public class SideStatisticMatchState : ISaveState
    {
        public int Kills;
        public int Deaths;
    }
}
