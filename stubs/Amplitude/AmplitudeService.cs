// Stand-in for the Amplitude analytics service the game reports to: records each event, user property and revenue in memory and logs it; no network.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AmplitudeNS
{
    public static class AmplitudeService
    {
        /// <summary>An event as the game sent it.</summary>
        public class Event
        {
            public string Name;
            public Dictionary<string, object> Properties;
        }

        private static readonly Dictionary<string, object> _userProperties = new Dictionary<string, object>();

        /// <summary>The events sent since the player started, oldest first.</summary>
        public static List<Event> Events { get; } = new List<Event>();

        /// <summary>A fresh player: nothing sent, no user properties.</summary>
        internal static void Reset()
        {
            Events.Clear();
            _userProperties.Clear();
        }

        public static void LogEvent(string name) => LogEvent(name, null);

        public static void LogEvent(string name, Dictionary<string, object> properties)
        {
            Events.Add(new Event { Name = name, Properties = properties });
            Debug.Log($"Amplitude stand-in: event {name}{(properties == null ? "" : " " + JsonConvert.SerializeObject(properties))}");
        }

        public static void SetUserProperty(string key, object value)
        {
            _userProperties[key] = value;
            Debug.Log($"Amplitude stand-in: user property {key} = {JsonConvert.SerializeObject(value)}");
        }

        public static object GetUserProperty(string key) => _userProperties.TryGetValue(key, out var value) ? value : null;

        /// <summary>The property as T (converted as its JSON would be), or the default when it was never set.</summary>
        public static T GetUserProperty<T>(string key, T defaultValue = default) =>
            _userProperties.TryGetValue(key, out var value)
                ? value is T t ? t : JToken.FromObject(value).ToObject<T>()
                : defaultValue;

        public static void Revenue(object purchase)
        {
            Events.Add(new Event { Name = "revenue", Properties = JObject.FromObject(purchase).ToObject<Dictionary<string, object>>() });
            Debug.Log($"Amplitude stand-in: revenue {JsonConvert.SerializeObject(purchase)}");
        }
    }
}
