using System;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    /// <summary>
    /// Saved settings of a buff: how long it lasts from its launch time.
    /// </summary>
    [Serializable]
    public class BuffStateData
    {
        public BuffTime Time = new BuffTime();
    }
}
