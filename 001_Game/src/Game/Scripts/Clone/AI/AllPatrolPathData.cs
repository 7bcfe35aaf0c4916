/*
 * Holds patrol path selectors per side; GetPath wraps the first matching side's next path data in
 * a new PatrolPath, or gives null.
 */
using System;
using System.Collections.Generic;

namespace Game.Scripts.Clone.AI
{
    [Serializable]
    public class AllPatrolPathData
    {
        public List<SidePatrolPathData> Datas;

        public PatrolPath GetPath(CloneSide side)
        {
            var data = Datas.Find(d => d.Side == side);
            return data == null ? null : new PatrolPath(data.PatrolPathDataSelector.GetNextPathAndUpdate());
        }
    }
}
