using System;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Catapults.Upgrades;
using Game.Scripts.Players;
using GeneralPackage.Scripts.Common;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;
using Unit.Behavior.Enemy.Types;
using UnityEngine;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    [Serializable]
    public class BuffsState : ISaveState
    {
        public Dictionary<string, BuffState> BuffStates;

        /// <summary>
        /// Returns the existing buff or adds a new one, and in both cases restarts its launch time,
        /// so asking again refreshes the buff.
        /// </summary>
        public BuffState TryGetOrCreateNew(string id)
        {
            BuffState state;
            if (BuffStates.TryGetValue(id, out var result))
            {
                state = result;
            }
            else
            {
                state = new BuffState(id);
                BuffStates.Add(id, state);
            }

            state.LaunchTime = TimeManager.TimeStamp;
            return state;
        }

        public List<BuffState> TryRemoveOldBuffs()
        {
            // A buff expires once launch time plus its duration is at or before now; with a 30
            // duration launched at 100, it goes at 130.
            var oldBuffs = BuffStates.Where(pair => pair.Value.LaunchTime + pair.Value.Data.Time.Value <= TimeManager.TimeStamp).ToList();
            // The list is built first so the dictionary is not changed while being enumerated.
            oldBuffs.ForEach(pair => BuffStates.Remove(pair.Key));
            return oldBuffs.Select(pair => pair.Value).ToList();
        }
        
        public bool TryGet(string id, out BuffState result)
        {
            return BuffStates.TryGetValue(id, out result);
        }
    }
}
