// Stand-in for Unity Analytics (namespace UnityEngine.Analytics): each event is printed, none sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData)
        {
            Engine.Report($"analytics {customEventName} {string.Join(" ", (eventData ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value))}");
            return AnalyticsResult.Ok;
        }
        public static AnalyticsResult LevelStart(string levelName, int levelIndex)
        {
            Engine.Report($"analytics LevelStart {levelName} {levelIndex}");
            return AnalyticsResult.Ok;
        }
    }
}
