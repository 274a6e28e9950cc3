using System;
using System.IO;
using System.Linq;
using GoogleAnalyticsV3;
using UnionAssets.FLE;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Resets the engine stand-in, PlayerPrefs and what the analytics stand-ins kept; runs the loop.
/// </summary>
public static class TestSetup
{
	public static readonly string sampleProperties = Path.Combine(root(), "stubs", "BrainCloud", "global-properties.json");

	public static void reset(string propertiesFile = null)
	{
		// the device's number format: the game parses and prints numbers in it
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		PlayerPrefs.DeleteAll();
		relaunch(propertiesFile);
	}

	/// <summary>
	/// A new launch of the game: the engine and the analytics records start anew, the prefs stay.
	/// </summary>
	public static void relaunch(string propertiesFile = null)
	{
		Engine.reset();
		GoogleAnalytics.hits.Clear();
		UnityAnalytics.events.Clear();
		Environment.SetEnvironmentVariable("BRAINCLOUD_PROPERTIES", propertiesFile);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Localization.language = Localization.knownLanguages[0];
		SA_Singleton<AndroidInAppPurchaseManager>.instance.answerPaid = false;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases.Clear();
	}

	public static void run(float seconds)
	{
		for (float t = 0; t < seconds; t += Program.FRAME_TIME)
		{
			Engine.tick(Program.FRAME_TIME);
		}
	}

	/// <summary>
	/// A Google Analytics hit that starts with these fields was sent.
	/// </summary>
	public static bool hit(params string[] fields)
	{
		return GoogleAnalytics.hits.Any(h => h.Take(fields.Length).SequenceEqual(fields));
	}

	public static string properties(string json)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, json);
		return path;
	}

	static string root()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.slnx"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}
}
