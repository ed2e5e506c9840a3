// Stand-in for Unity Analytics (UnityEngine.Analytics: Analytics, AnalyticsEvent, AnalyticsResult): every
// event is written to the console and reported as accepted.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0,
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            return Record(customEventName, eventData);
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
        {
            return Record("Transaction", new Dictionary<string, object> { { "productId", productId }, { "amount", amount }, { "currency", currency } });
        }

        internal static AnalyticsResult Record(string eventName, IDictionary<string, object> eventData)
        {
            string values = eventData == null ? "" : " {" + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)) + "}";
            Debug.Log("Analytics: " + eventName + values);
            return AnalyticsResult.Ok;
        }
    }

    /// <summary>Unity's standard events, recorded under their event names.</summary>
    public static class AnalyticsEvent
    {
        public static AnalyticsResult GameStart(IDictionary<string, object> eventData = null)
        {
            return Analytics.Record("game_start", eventData);
        }

        public static AnalyticsResult ScreenVisit(string screenName, IDictionary<string, object> eventData = null)
        {
            return Analytics.Record("screen_visit", With(eventData, "screen_name", screenName));
        }

        public static AnalyticsResult TutorialStep(int stepIndex, string tutorialId = null, IDictionary<string, object> eventData = null)
        {
            return Analytics.Record("tutorial_step", With(With(eventData, "step_index", stepIndex), "tutorial_id", tutorialId));
        }

        public static AnalyticsResult AdComplete(bool rewarded, string advertisingNetwork = null, string placementId = null, IDictionary<string, object> eventData = null)
        {
            IDictionary<string, object> data = With(With(With(eventData, "rewarded", rewarded), "network", advertisingNetwork), "placement_id", placementId);
            return Analytics.Record("ad_complete", data);
        }

        static IDictionary<string, object> With(IDictionary<string, object> eventData, string key, object value)
        {
            Dictionary<string, object> data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            data[key] = value;
            return data;
        }
    }
}
