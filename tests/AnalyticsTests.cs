/*
 * Calls the game's analytics reporting methods directly and checks what reaches the two recording
 * classes. Google Analytics hits are read as string arrays of category, action, label and value,
 * or "social", network, action and target. Unity Analytics custom events are read as a name and a
 * data dictionary. Each test starts with reset(), and most then turn every AnalyticsSettings
 * switch on, since those switches are static and outlive a test; tests that turn switches off set
 * them back. Reporting flags are stored through PrefsKeysAnalytics and game state through
 * PrefsKeysMain before a report, so each assertion checks how those stored values shape the hits.
 * A scene name set by Application.LoadLevel only takes effect on the next Engine.tick.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;
using static TestSetup;

/// <summary>
/// xUnit runs the facts of one class one at a time, which these tests rely on because the hit list,
/// the event list and the switches are all static.
/// </summary>
public class AnalyticsTests
{
	/// <summary>
	/// Turns every reporting switch on or off, as the backend settings may.
	/// </summary>
	static void switches(bool on)
	{
		// One chained assignment gives all fourteen switches the same value; they are static, so a
		// value set here stays for later tests until it is changed.
		AnalyticsSettings.REPORTING_ENABLED = AnalyticsSettings.REPORT_BRAINCLOUD = AnalyticsSettings.REPORT_STARS =
			AnalyticsSettings.REPORT_SCENES = AnalyticsSettings.REPORT_SOCIAL = AnalyticsSettings.REPORT_GAMEFLOW =
			AnalyticsSettings.REPORT_INAPPS = AnalyticsSettings.REPORT_BUY = AnalyticsSettings.REPORT_ADS =
			AnalyticsSettings.REPORT_BUNDLE = AnalyticsSettings.REPORT_SCORE = AnalyticsSettings.REPORT_INTERACTIONS =
			AnalyticsSettings.REPORT_TIME_MILESTONE = AnalyticsSettings.REPORT_RATER = on;
	}

	static int count(params string[] fields)
	{
		// A hit matches when its leading fields equal the given ones. count("social",
		// "SocialReportingEnabled") counts social hits with that network whatever their action and
		// target, and a single field matches on category alone.
		return GoogleAnalyticsV3.GoogleAnalytics.hits.Count(h => h.Take(fields.Length).SequenceEqual(fields));
	}

	static IDictionary<string, object> lastEvent(string name)
	{
		// Takes the newest event of that name; Last throws InvalidOperationException when none was
		// sent, which fails the test rather than giving null.
		return UnityAnalytics.events.Last(e => e.Key == name).Value;
	}

	[Fact]
	public void enableSwitchesStoreTheirFlagsAndSendTheirHitWhenTheyWereOff()
	{
		reset();
		switches(true);
		// Version 1120 is expected back as the label of the time-milestone enable hit and as
		// appVersion "1120_" in the later event.
		PrefsKeysMain.setCurrentVersion(1120);

		// Each enable runs twice: the counts below expect one enable hit per switch, except the
		// time-milestone hit, which is sent on both calls.
		for (int i = 0; i < 2; i++)
		{
			AnalyticsController.enableSocialReporting(true);
			AnalyticsController.enableGameflowReporting(true);
			AnalyticsController.enableSceneReporting(true);
			AnalyticsController.enableStarsReporting(true);
			AnalyticsController.enableStarsReportingV2(true);
			AnalyticsController.enableLeaderboardsReporting(true);
			AnalyticsController.enableFirstInapsReporting(true);
			AnalyticsController.enableBehaviourReporting(true);
			AnalyticsController.enableTimeMilestoneReporting(true);
		}

		Assert.True(PrefsKeysAnalytics.GetSocialReportingEnabled() && PrefsKeysAnalytics.GetGameflowReportingEnabled()
			&& PrefsKeysAnalytics.GetSceneReportingEnabled() && PrefsKeysAnalytics.GetStarsReportingEnabled()
			&& PrefsKeysAnalytics.GetStarsReportingEnabledV2() && PrefsKeysAnalytics.GetLeaderboardsReportingEnabled()
			&& PrefsKeysAnalytics.GetFirstInapsReportingEnabled() && PrefsKeysAnalytics.GetBehaviourReportingEnabled()
			&& PrefsKeysAnalytics.GetTimeMilestioneReportingEnabled());
		// The overload taking true reads a different flag from the plain getter, and the enable
		// calls leave that flag off.
		Assert.False(PrefsKeysAnalytics.GetSocialReportingEnabled(true));
		Assert.Equal(1, count("social", "SocialReportingEnabled"));
		Assert.Equal(1, count("behaviour", "gameflow", "GameflowReportingEnabled"));
		Assert.Equal(1, count("behaviour", "sceneLaunched", "sceneReportingEnabled"));
		Assert.Equal(1, count("starsReportingEnabled"));
		Assert.Equal(1, count("starsReportingEnabledV2"));
		Assert.Equal(1, count("leaderboardsReportingEnabled"));
		Assert.Equal(1, count("firstInapsReportingEnabled"));
		Assert.Equal(1, count("behaviourReportingEnabled"));
		Assert.Equal(2, count("TimeMilestone", "TimeMilestoneReportingEnabled", "1120"));

		PrefsKeysMain.setFirstVersion(1000);
		// Flags switched on by the first call are expected to stay on through the second, while
		// the ReportingEnabled event carries only the second call's values: gameflow false and
		// behaviour true.
		AnalyticsController.enableReporting(true, false, true, false, false, false);
		AnalyticsController.enableReporting(true, true, false, false, false, false);
		Assert.True(PrefsKeysAnalytics.GetGameflowReportingEnabled(true) && PrefsKeysAnalytics.GetSceneReportingEnabled(true)
			&& PrefsKeysAnalytics.GetBehaviourReportingEnabled(true));
		Assert.False(PrefsKeysAnalytics.GetStarsReportingEnabled(true));
		var second = lastEvent("ReportingEnabled");
		Assert.Equal(false, second["gameflow"]);
		Assert.Equal(true, second["behaviour"]);
		Assert.Equal("1120_", second["appVersion"]);
		Assert.Equal("1000_", second["firstAppVersion"]);
	}

	[Fact]
	public void scoreReportsRecordsUnderHighScoreAndTheAdvancedScoreGoesToUnity()
	{
		reset();
		switches(true);

		// With the last argument false the hit is a score hit labelled with the character; with
		// true it becomes highScore under timeChallengeRecord. Indexing from zero expects no
		// earlier hits after reset.
		AnalyticsController.reportScore("Garden_0_0", 1500, "character 1", false);
		AnalyticsController.reportScore("Garden_0_0", 1800, "character 1", true);
		AnalyticsController.reportScoreAdvanced("Garden_0_0", 1800, "character 1", true, 1500, 3);

		Assert.Equal(new[] { "score", "Garden_0_0", "character 1", "1500" }, GoogleAnalyticsV3.GoogleAnalytics.hits[0]);
		Assert.Equal(new[] { "highScore", "Garden_0_0", "timeChallengeRecord", "1800" }, GoogleAnalyticsV3.GoogleAnalytics.hits[1]);
		var score = lastEvent("Score");
		Assert.Equal(1800, score["score"]);
		Assert.Equal(1500, score["record"]);
		Assert.Equal(3, score["attempts"]);
		// No version was set in this test, so the current version is expected to read as 100.
		Assert.Equal("100_", score["appVersion"]);
	}

	[Fact]
	public void starsReportsFollowTheirOwnFlagsAndAttemptsArePadded()
	{
		reset();
		switches(true);
		PrefsKeysAnalytics.SetStarsReportingEnabled(true);
		// The StarsAchievedFirstTime event reports this selection as "character 1".
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character, 1);

		// Only the first stars flag is on, so 2 stars after 4 attempts are expected as a Google
		// hit and no Unity event.
		AnalyticsController.reportStarsAchieved("Garden_1_0", 2, 4);
		Assert.True(hit("2StarsAchievedFirstTime", "Garden_1_0", "firstTimeStars", "4"));
		Assert.Empty(UnityAnalytics.events);

		PrefsKeysAnalytics.SetStarsReportingEnabled(false);
		// With the flag set through the second argument instead, the report goes the other way: no
		// hit, and a Unity event carrying the character and the stars.
		PrefsKeysAnalytics.SetStarsReportingEnabled(true, true);
		AnalyticsController.reportStarsAchieved("Garden_1_0", 3, 5);
		Assert.False(hit("3StarsAchievedFirstTime"));
		Assert.Equal("character 1", lastEvent("StarsAchievedFirstTime")["character"]);
		Assert.Equal(3, lastEvent("StarsAchievedFirstTime")["stars"]);

		PrefsKeysAnalytics.SetStarsReportingEnabled(true);
		GoogleAnalyticsV3.GoogleAnalytics.hits.Clear();
		// With both flags on, the 4-star and 0-star reports give no hit and only one more event
		// between them, bringing the total to two.
		AnalyticsController.reportStarsAchieved("Garden_1_0", 4, 1);
		AnalyticsController.reportStarsAchieved("Garden_1_0", 0, 1);
		Assert.Empty(GoogleAnalyticsV3.GoogleAnalytics.hits);
		Assert.Equal(2, UnityAnalytics.events.Count);

		// Attempt reports send nothing while the V2 flag is off.
		AnalyticsController.reportStarsAttempt("Garden_1_0", 3, 7, true);
		Assert.Empty(GoogleAnalyticsV3.GoogleAnalytics.hits);
		PrefsKeysAnalytics.SetStarsReportingEnabledV2(true);
		AnalyticsController.reportStarsAttempt("Garden_1_0", 3, 7, true);
		AnalyticsController.reportStarsAttempt("Garden_1_0", 3, 42, false);
		AnalyticsController.reportStarsAttempt("Garden_1_0", 3, 123, false);
		AnalyticsController.reportStarsAttempt("Garden_1_0", 3, 1000, false);
		AnalyticsController.reportStarsAttempt("Garden_1_0", 3, -1, false);
		// Each call gives two hits whose label is the attempt count padded to four digits, first
		// with _success or _failure and then with _attempt. For example, 7 becomes 0007 and 1000
		// stays 1000, while -1 adds nothing, as the expected list ends with the 1000 pair.
		Assert.Equal(new[] { "0007_success", "0007_attempt", "0042_failure", "0042_attempt", "0123_failure", "0123_attempt", "1000_failure", "1000_attempt" },
			GoogleAnalyticsV3.GoogleAnalytics.hits.Select(h => h[2]));
		// The category carries the star count, here StarsAttempts3, and the value sent is -1.
		Assert.True(hit("StarsAttempts3", "Garden_1_0", "0007_success", "-1"));
	}

	[Fact]
	public void sceneAndGameflowReportsSendTheirFirstTimeOnce()
	{
		reset();
		switches(true);
		// The scene is launched once with its flag off and twice with it on, yet only one
		// _launchedFirst hit is expected.
		AnalyticsController.reportSceneLaunched("MainMenu");
		PrefsKeysAnalytics.SetSceneReportingEnabled(true);
		AnalyticsController.reportSceneLaunched("MainMenu");
		AnalyticsController.reportSceneLaunched("MainMenu");
		Assert.Equal(1, count("behaviour", "sceneLaunched", "MainMenu_launchedFirst"));

		PrefsKeysAnalytics.SetGameflowReportingEnabled(true);
		PrefsKeysAnalytics.SetGameflowReportingEnabled(true, true);
		// Five calls are expected to give seven Score events, marked isFirstTime only on the first
		// of each flow type. Value 2 appears only on the second launched event, which comes from
		// the call passing 3.
		AnalyticsController.reportLevelLaunched("Garden_0_0", 3);
		AnalyticsController.reportLevelLaunched("Garden_0_0");
		AnalyticsController.reportTimeChallenge("Garden_0_0", false);
		AnalyticsController.reportTimeChallenge("Garden_0_0", true, 2);
		AnalyticsController.reportTimeChallenge("Garden_0_0", true);

		Assert.Equal(1, count("gameflow", "Garden_0_0", "_launchedFirst"));
		Assert.Equal(1, count("gameflow", "Garden_0_0", "_TCStartedFirst"));
		Assert.Equal(1, count("gameflow", "Garden_0_0", "_TCFinishedFirst"));
		var flow = UnityAnalytics.events.Where(e => e.Key == "Score").Select(e => e.Value).ToList();
		Assert.Equal(new object[] { "launched", "launched", "launched", "timeChallengeStarted", "timeChallengeFinished", "timeChallengeFinished", "timeChallengeFinished" },
			flow.Select(e => e["flowType"]));
		Assert.Equal(new object[] { true, false, false, true, true, false, false }, flow.Select(e => e["isFirstTime"]));
		Assert.Equal(new object[] { 1, 2, 1, 1, 1, 1, 1 }, flow.Select(e => e["value"]));
	}

	[Fact]
	public void socialAndLeaderboardClicksSendFirstOnceAndTotalEachTime()
	{
		reset();
		switches(true);
		PrefsKeysAnalytics.SetSocialReportingEnabled(true);
		// Two rounds of every click are expected to send each ...First hit once and the ...Total
		// hits once per round.
		for (int i = 0; i < 2; i++)
		{
			AnalyticsController.reportTwitterShareClicked("Menu");
			AnalyticsController.reportTwitterClicked("Menu");
			AnalyticsController.reportFacebookClicked("Menu");
			AnalyticsController.reportMoregamesClicked("Menu");
			AnalyticsController.reportBuyFullClicked("Menu");
			AnalyticsController.reportFacebookShareClicked("Menu");
			AnalyticsController.reportFacebookShareSuccess("Menu");
			AnalyticsController.reportFacebookShareRewarded("Menu");
			AnalyticsController.reportEveryplayButtonClicked("Menu");
			AnalyticsController.reportEveryplayReplayClicked("Menu");
			AnalyticsController.reportLeaderboardsButtonClicked("Menu");
		}
		foreach (string first in new[] { "twitter_ShareClickedFirst", "twitter_ClickedFirst", "facebook_ClickedFirst", "moregames_ClickedFirst",
			"buyfull_ClickedFirst", "facebook_ShareClickedFirst", "facebook_ShareSuccessFirst", "facebook_ShareRewardedFirst",
			"everyplay_ClickedFirst", "everyplay_ReplayFirst" })
		{
			Assert.Equal(1, count("social", first, "Menu"));
		}
		Assert.Equal(2, count("social", "everyplay_ReplayTotal", "Menu"));
		Assert.Equal(2, count("social", "facebook_ShareRewardedTotal", "Menu"));
		// Leaderboard clicks send nothing while the leaderboards flag is off, even with social
		// reporting on.
		Assert.Equal(0, count("leaderboards"));

		PrefsKeysAnalytics.SetLeaderboardsReportingEnabled(true);
		AnalyticsController.reportLeaderboardsButtonClicked("Menu");
		// Reported twice as authed: the first hit is expected once and the total twice.
		AnalyticsController.reportLeaderboardsButtonAuthed("Menu");
		AnalyticsController.reportLeaderboardsButtonAuthed("Menu");
		Assert.Equal(1, count("leaderboards", "leaderboards_ClickedFirst"));
		Assert.Equal(1, count("leaderboards", "leaderboards_ClickedAuthedFirst"));
		Assert.Equal(2, count("leaderboards", "leaderboards_ClickedAuthedTotal"));
	}

	[Fact]
	public void interactionsFacebookTryAndBuyReports()
	{
		reset();
		switches(true);
		PrefsKeysAnalytics.SetSocialReportingEnabled(true);
		AnalyticsController.reportInteractionCompleted("tv", "Garden_0_0");
		AnalyticsController.reportInteractionCompleted("tv", "Garden_0_0");
		AnalyticsController.reportFacebookTry("user-7");
		Assert.Equal(1, count("interactions", "Garden_0_0", "tv_launchedFirst"));
		// The Facebook try is a social hit with network "facebook link post" and the user id as
		// both its action and its target.
		Assert.True(hit("social", "facebook link post", "user-7", "user-7"));

		// Before any in-app purchase, a buy gives a buyItem hit and no FirstBuyAfterFirstInapp
		// hit, and its event says isFirstAfterInapp false.
		AnalyticsController.reportBuy("hat", "cap");
		Assert.Equal(1, count("buyItem", "hat", "cap"));
		Assert.Equal(0, count("FirstBuyAfterFirstInapp"));
		Assert.False((bool)lastEvent("ItemPurchased")["isFirstAfterInapp"]);

		// One in-app bought with no purchase made since turns the next buy into the first after an
		// in-app. It is expected to send three FirstBuyAfterFirstInapp hits for hat and to set
		// isFirstAfterInapp true.
		PrefsKeysMain.addInapsBought(1);
		PrefsKeysMain.setPurchaseMadeSinceLastInapp(false);
		AnalyticsController.reportBuy("hat", "cap");
		Assert.Equal(3, count("FirstBuyAfterFirstInapp", "hat"));
		Assert.True((bool)lastEvent("ItemPurchased")["isFirstAfterInapp"]);

		PrefsKeysMain.addInapsBought(1);
		PrefsKeysMain.addInapsValue(5.6f);
		PrefsKeysMain.setLastInappValue(4.4f);
		// After a second in-app the category becomes FirstBuyAfterInapp. The total of 5.6 appears
		// as 6 and the last value of 4.4 as 4, so these values are rounded to the nearest whole
		// number, not cut.
		AnalyticsController.reportBuy("hat", "cap");
		Assert.True(hit("FirstBuyAfterInapp", "hat", "captotalSpent", "6"));
		Assert.True(hit("FirstBuyAfterInapp", "hat", "caplastInappValue", "4"));
		Assert.Equal(3, UnityAnalytics.events.Count(e => e.Key == "ItemPurchased"));

		switches(false);
		// With every switch off the ItemPurchased event is still sent, raising its count to four,
		// while buyItem hits stay at three.
		AnalyticsController.reportBuy("hat", "cap");
		Assert.Equal(4, UnityAnalytics.events.Count(e => e.Key == "ItemPurchased"));
		Assert.Equal(3, count("buyItem"));
		// Turned back on for the later tests, since the switches are static.
		switches(true);
	}

	[Fact]
	public void inappReportsSendTheSnapshotAndThePurchase()
	{
		reset();
		switches(true);
		PrefsKeysAnalytics.SetSocialReportingEnabled(true);
		PrefsKeysMain.setGems(12);
		Application.LoadLevel("Shop");
		// LoadLevel only queues the scene and this tick loads it, so the reports below see Shop as
		// the current scene.
		Engine.tick(Program.FRAME_TIME);

		AnalyticsController.reportFirstInapp("gem_pack_5_dog");
		Assert.True(hit("FirstInappv1000", "gem_pack_5_dog", "gemsOwned", "12"));
		Assert.True(hit("FirstInappv1000", "scene", "Shop", "1"));
		// With no play time stored no timePlayed hit is sent; after 61.7 seconds it is sent as 61,
		// cut to whole seconds.
		Assert.False(hit("FirstInappv1000", "gem_pack_5_dog", "timePlayed"));

		PrefsKeysMain.addTotalTimePlayed(61.7f);
		AnalyticsController.reportFirstInapp("gem_pack_5_dog");
		Assert.True(hit("FirstInappv1000", "gem_pack_5_dog", "timePlayed", "61"));

		// The scene goes in the action and the product in the label with value 1, and the price
		// reaches the event unchanged.
		AnalyticsController.reportInapp("gem_pack_5_dog", 1, "Shop", 4.99f);
		Assert.True(hit("inAppPurchase", "Shop", "gem_pack_5_dog", "1"));
		Assert.Equal(4.99f, lastEvent("InappPurchase")["price"]);
		Assert.Equal("Shop", lastEvent("InappPurchase")["sceneName"]);
	}

	[Fact]
	public void bundleReportsCountLifetimeAndPerVersion()
	{
		reset();
		switches(true);
		PrefsKeysMain.setCurrentVersion(1000);
		AnalyticsController.reportBundleDownloadStarted();
		AnalyticsController.reportBundleDownloadCompleted(2.3456f, "cdn");
		AnalyticsController.reportBundleDownloadAppQuit(0.5f, 40, "https://cdn.example/b");
		AnalyticsController.reportBundleDownloadAppResume(0.25f, 40);
		PrefsKeysMain.setCurrentVersion(1120);
		AnalyticsController.reportBundleDownloadStarted();

		// Started under version 1000 and again under 1120, so the lifetime first hit is expected
		// once, a per-version first for each version, and the total twice.
		Assert.Equal(1, count("bundleDownload", "startedFirst"));
		Assert.Equal(1, count("bundleDownload", "startedFirst1000"));
		Assert.Equal(1, count("bundleDownload", "startedFirst1120"));
		Assert.Equal(2, count("bundleDownload", "startedTotal"));
		// The 2.3456 seconds are sent as 2345, whole milliseconds with the fraction cut. In the
		// same way 0.25 seconds become 250 on resume, and the progress of 40 is sent as a value.
		Assert.True(hit("bundleDownload", "completedFirst", "1000", "2345"));
		Assert.True(hit("bundleDownload", "completedTotal1000", "cdn", "2345"));
		Assert.True(hit("bundleDownload", "leftAppFirst_progress", "1000", "40"));
		Assert.True(hit("bundleDownload", "leftAppFirst1000", "https://cdn.example/b", "1"));
		Assert.True(hit("bundleDownload", "reopenedAppTotal", "1000", "250"));
		Assert.True(hit("bundleDownload", "reopenedAppFirst_progress1000", "1000", "40"));
	}

	[Fact]
	public void brainCloudAdAndRaterReports()
	{
		reset();
		switches(true);
		AnalyticsController.reportBrainCloudAuthenticateError(500);
		AnalyticsController.reportBrainCloudAuthenticateError(202);
		AnalyticsController.reportBrainCloudReadPropertiesError();
		// The two authenticate errors give one first hit, two totals and a hit for each code,
		// checked here for 202.
		Assert.Equal(1, count("BrainCloud", "BCErrorAuthenticateFirst"));
		Assert.Equal(2, count("BrainCloud", "BCErrorAuthenticateTotal"));
		Assert.Equal(1, count("BrainCloud", "BCErrorAuthenticate202"));
		Assert.Equal(1, count("BrainCloud", "BCErrorReadPropertiesFirst"));

		Application.LoadLevel("MainMenu");
		// The scene is loaded and ticked so that a banner report with no scene argument is
		// labelled MainMenu.
		Engine.tick(Program.FRAME_TIME);
		AnalyticsController.reportInHouseAdBanner("ad1", "OtherGame", true, false);
		AnalyticsController.reportInHouseAdBanner("ad1", "OtherGame", true, false, "banner.png", "Menu");
		AnalyticsController.reportInHouseAdInterstitial("ad2", "OtherGame", false);
		AnalyticsController.reportInHouseAdLoadAdDataFailure("ad3");
		AnalyticsController.reportInHouseAdLoadGraphicsSuccess("ad3", "tex");
		Assert.True(hit("InHouseAdBanner", "BannerClickedFirst", "MainMenu"));
		// The second click names Menu as its scene; the first-click hit was already sent, so only
		// a total hit carries Menu.
		Assert.Equal(0, count("InHouseAdBanner", "BannerClickedFirst", "Menu"));
		Assert.Equal(1, count("InHouseAdBanner", "BannerClickedTotal", "Menu"));
		Assert.True(hit("InHouseAdInterstitial", "InterstitialDisplayedFirst", "ad2"));
		Assert.True(hit("InHouseAdConnection", "LoadAdDataFailed", "ad3"));
		// The graphics hit is labelled with the texture name, _id_ and the ad id, giving
		// tex_id_ad3.
		Assert.True(hit("InHouseAdConnection", "LoadGraphicSucceeded", "tex_id_ad3"));

		PrefsKeysMain.addTotalTimePlayed(99.9f);
		AnalyticsController.reportRater(true, 2);
		// A rater answer is expected to send four RaterYesClicked hits labelled, in order, with
		// the value 2, the scene, LevelsLoaded and TimePlayed; 99.9 seconds of play are sent as
		// 99.
		Assert.Equal(new[] { "2", "MainMenu", "LevelsLoaded", "TimePlayed" },
			GoogleAnalyticsV3.GoogleAnalytics.hits.Where(h => h[1] == "RaterYesClicked").Select(h => h[2]));
		Assert.True(hit("Rater", "RaterYesClicked", "TimePlayed", "99"));
	}

	[Fact]
	public void unityAnalyticsStartsOnceWhicheverComponentWakesFirst()
	{
		reset();
		// startCount is never cleared by reset, so the test counts from its value on entry.
		int started = UnityAnalytics.startCount;
		new GameObject("Analytics").AddComponent<UnityAnalyticsController>();
		UnityAnalyticsController.Instance.reportInapp("Shop", 1.99f, 1, 1.99f, 10, 1120, 1000);
		Assert.Equal(started + 1, UnityAnalytics.startCount);
		Assert.Equal("1120_", lastEvent("InappPurchase")["appVersion"]);

		// a report creates the controller first, then a scene's own wakes
		relaunch();
		UnityAnalyticsController.Instance.reportInapp("Shop", 1.99f, 1, 1.99f, 10, 1120, 1000);
		new GameObject("Analytics").AddComponent<UnityAnalyticsController>();
		// Both orders are expected to start the SDK exactly once per launch, giving two starts
		// since entry.
		Assert.Equal(started + 2, UnityAnalytics.startCount);
	}

	[Fact]
	public void statsCounterCountsPlayTimeActivationsAndReportsEachMilestoneOnceInOrder()
	{
		reset();
		switches(true);
		AnalyticsController.enableTimeMilestoneReporting(true);
		GeneralStatsCounter.Instance.StartStatsCounter();
		GeneralStatsCounter.Instance.enableAnalytics(true);
		Engine.pause(true);
		Engine.pause(false);
		// Starting the counter and then one pause and resume are expected to count two app
		// activations.
		Assert.Equal(2, PrefsKeysMain.getTotalAppActiveCnt());

		run(299);
		// Play time after run(299) is allowed a tenth of a second of float drift; the 5-minute
		// milestone, 300 seconds, is only sent once 301 seconds have passed.
		Assert.InRange(PrefsKeysMain.getTotalTimePlayed(), 298.9f, 299.1f);
		Assert.Equal(0, count("TimeMilestone", "0005 min"));
		run(2);
		Assert.Equal(1, count("TimeMilestone", "0005 min", "AppActivations", "2"));

		// The 400000 extra seconds pass every milestone at once. Each milestone must then be
		// reported once and in table order, read from the one hit per milestone labelled
		// AppLaunches.
		PrefsKeysMain.addTotalTimePlayed(400000);
		run(2);
		Assert.Equal(TimeMilestones.timeMilestonesNames,
			GoogleAnalyticsV3.GoogleAnalytics.hits.Where(h => h[0] == "TimeMilestone" && h[2] == "AppLaunches").Select(h => h[1]));
	}

	[Fact]
	public void globalAndGroupSwitchesStopTheirHits()
	{
		reset();
		PrefsKeysAnalytics.SetSocialReportingEnabled(true);
		// The finally block turns the switches back on even when an assertion fails, since they
		// are static and shared with the other tests.
		try
		{
			switches(true);
			// With the global switch off no hit is sent, yet the in-app report still sends its one
			// Unity event.
			AnalyticsSettings.REPORTING_ENABLED = false;
			AnalyticsController.enableLeaderboardsReporting(true);
			AnalyticsController.reportInapp("gem_pack_5_dog", 1, "Shop", 4.99f);
			Assert.Empty(GoogleAnalyticsV3.GoogleAnalytics.hits);
			Assert.Single(UnityAnalytics.events);

			switches(true);
			// Each group switch silences its own reports. The more-games click still sends its
			// first hit with REPORT_SOCIAL off, so it is not under that switch.
			AnalyticsSettings.REPORT_SOCIAL = false;
			AnalyticsSettings.REPORT_BUNDLE = false;
			AnalyticsSettings.REPORT_ADS = false;
			AnalyticsSettings.REPORT_SCORE = false;
			AnalyticsController.reportFacebookClicked("Menu");
			AnalyticsController.reportBundleDownloadStarted();
			AnalyticsController.reportInHouseAdLoadAdDataAttempt("ad");
			AnalyticsController.reportScore("Garden_0_0", 10, "c", false);
			Assert.Empty(GoogleAnalyticsV3.GoogleAnalytics.hits);
			AnalyticsController.reportMoregamesClicked("Menu");
			Assert.True(hit("social", "moregames_ClickedFirst"));

			switches(true);
			// maxScoreValue is the largest score accepted: one above it is dropped, so only one
			// score hit is counted.
			AnalyticsController.reportScore("Garden_0_0", AnalyticsController.maxScoreValue + 1, "c", false);
			AnalyticsController.reportScore("Garden_0_0", AnalyticsController.maxScoreValue, "c", false);
			Assert.Equal(1, count("score"));

			// Starting below any milestone (-1 or -7), the first counts as passed at 301 seconds
			// but not at 300; from the last index nothing further can pass, even at int.MaxValue.
			Assert.False(TimeMilestones.getNextMilestonePassed(-1, 300));
			Assert.True(TimeMilestones.getNextMilestonePassed(-7, 301));
			Assert.False(TimeMilestones.getNextMilestonePassed(TimeMilestones.timeMilestones.Length - 1, int.MaxValue));
		}
		finally
		{
			switches(true);
		}
	}
}
