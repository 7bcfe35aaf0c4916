using System;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    /// <summary>
    /// A saved length of time in seconds; zero means no time is set.
    /// </summary>
    [Serializable]
    public class BuffTime
    {
        public long Value;

        public BuffTime()
        {
        }

        public BuffTime(long value)
        {
            Value = value;
        }

        /// <summary>
        /// Gives the time only when one is set.
        /// </summary>
        public bool TryGetTimestamp(out long timestamp)
        {
            timestamp = Value;
            return Value > 0;
        }
    }
}
