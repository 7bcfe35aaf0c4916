using System;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Common;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    [Serializable]
    public class BuffsState : ISaveState
    {
        public Dictionary<string, BuffState> BuffStates = new Dictionary<string, BuffState>();

        /// <summary>
        /// Every saved buff entry, ended ones included.
        /// </summary>
        public IEnumerable<BuffState> BuffsStateData => BuffStates.Values;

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

        /// <summary>
        /// True while an entry with this id has not ended; gives the asset of its live buff, which
        /// is unknown until the buff is built again after loading.
        /// </summary>
        public bool TryGetActivatedBuffById(string id, out BuffAsset asset)
        {
            asset = null;

            if (BuffStates.TryGetValue(id, out BuffState state) == false || state.Deactivated)
                return false;

            asset = state.Asset;
            return true;
        }

        /// <summary>
        /// Stores the state of a newly added buff under its id, replacing an older entry.
        /// </summary>
        public void AddBuff(BuffState state)
        {
            BuffStates[state.Id] = state;
        }

        /// <summary>
        /// Stores the live buff's state under its asset's id, so a buff moved onto a new asset
        /// keeps one entry.
        /// </summary>
        public void UpdateBuff(Buff buff)
        {
            buff.State.Id = buff.BuffAsset.Id;
            buff.State.Asset = buff.BuffAsset;
            BuffStates[buff.BuffAsset.Id] = buff.State;
    }
}
}
