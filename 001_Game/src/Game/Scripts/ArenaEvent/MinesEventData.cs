/*
 * Serializable settings for the mines event, listing candidate points, how many mines to place,
 * per-mine data and the prefab, which CreateArenaEvent turns into a MinesEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.ArenaEvent
{
    [Serializable]
    public class MinesEventData : ArenaEventData
    {
        public List<Transform> Points;

        public int MinesCount;

        public MineData MineData;

        public Mine Prefab;

        public override ArenaEvent CreateArenaEvent()
        {
            return new MinesEvent(this);
        }
    }
}
