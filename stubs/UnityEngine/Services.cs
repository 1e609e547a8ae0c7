// Stand-ins for Unity's analytics and ads services: neither can be reached here, so each writes what it was asked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Unity's CustomEvent returns an AnalyticsResult; this returns nothing.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics event " + customEventName + ": " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)));
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static class Banner
        {
            public static void Hide() { Console.WriteLine("Advertisement banner hidden"); }
        }
    }
}
