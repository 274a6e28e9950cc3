// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3): each hit is logged and kept in
// hits, where a test can read it.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleAnalyticsV3
{
	public class GoogleAnalytics
	{
		/// <summary>Event hits as category, action, label, value; social hits as "social", network, action, target.</summary>
		public static readonly List<string[]> hits = new List<string[]>();

		public static GoogleAnalytics Client { get; } = new GoogleAnalytics();

		public void SendEventHit(string category, string action, string label, long value)
		{
			keep(category, action, label, value.ToString());
		}

		public void SendSocialHit(string network, string action, string target)
		{
			keep("social", network, action, target);
		}

		static void keep(params string[] hit)
		{
			Debug.Log("[GoogleAnalytics] " + string.Join(" | ", hit));
			hits.Add(hit);
		}
	}
}
