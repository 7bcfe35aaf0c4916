using System;
using System.Globalization;

namespace GeneralPackage.Scripts.Ads.EventWindow
{
    /// <summary>
    /// A moment of an event window, kept as text in the round-trip date format.
    /// </summary>
    [Serializable]
    public class EventDate
    {
        public string Date;

        public DateTime GetDate() => DateTime.Parse(Date, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }
}
