// Stand-in for the analytics SDK (what FireBaseControl calls): each event and user property is
// logged and kept in order.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
    public static class Events
    {
        /// <summary>Every event and user property logged since the run began.</summary>
        public static List<string> Logged = new List<string>();

        public static void LogEvent(string name, string parameter = null, string value = null)
            => Add("event " + name + (parameter == null ? "" : " " + parameter + "=" + value));

        public static void SetUserProperty(string name, string value) => Add("user " + name + "=" + value);

        private static void Add(string line)
        {
            Logged.Add(line);
            Debug.Log("[Analytics] " + line);
        }
    }
}
