// Stand-in for the analytics service: records (prints) the event instead of sending it.
using UnityEngine;

namespace FenveFen
{
    public static class AnalyticsManager
    {
        public static void LogEvent(AnalyticsEvents evt, string param)
        {
            Host.Log("analytics: " + evt + " " + param);
        }
    }
}
