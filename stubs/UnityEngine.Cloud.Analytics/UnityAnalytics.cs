// Stand-in for the Unity Analytics service (UnityEngine.Cloud.Analytics): each event is logged
// and kept in events, where a test can read it.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
	public enum AnalyticsResult { Ok, NotInitialized }

	public static class UnityAnalytics
	{
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();
		public static int startCount { get; private set; }

		public static void StartSDK(string projectId)
		{
			startCount++;
			Debug.Log("[UnityAnalytics] started for " + projectId);
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			if (startCount == 0) return AnalyticsResult.NotInitialized;
			Debug.Log("[UnityAnalytics] " + customEventName + " " + string.Join(", ", eventData));
			events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
			return AnalyticsResult.Ok;
		}
	}
}
