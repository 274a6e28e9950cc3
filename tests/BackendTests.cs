/*
 * Drives the backend connector scene through the simulated engine and checks how the backend's
 * properties, the prefs cache and the move to the main menu fit together. Each test resets the
 * shared test state with some properties text, seeds prefs where it needs them, loads the
 * connector through startConnector, then advances the clock with run or Engine.tick before
 * asserting. The menuLoads count is set by startConnector's hook, so it is read after the run that
 * follows the latest start. The last two tests check that a later launch applies the saved
 * settings and that bundle keys are kept per app version.
 */
using System.Reflection;
using BrainCloud;
using UnityEngine;
using Xunit;
using static TestSetup;

public class BackendTests
{
	/// <summary>
	/// Main menu loads seen since the last startConnector call; the tests expect exactly one, so a
	/// second load from both an answer and the timeout would show here.
	/// </summary>
	int menuLoads;

	/// <summary>
	/// Loads the connector scene as the boot chain does, counting the main menu loads.
	/// </summary>
	void startConnector()
	{
		// Cleared on each start so a test that starts the connector several times counts only the
		// loads after the latest start.
		menuLoads = 0;
		// Every scene request is still built through Program.buildScene; the hook only counts the
		// main menu ones.
		Engine.sceneLoading = scene =>
		{
			if (scene == SceneManager.mainMenu) menuLoads++;
			Program.buildScene(scene);
		};
		Application.LoadLevel(SceneManager.backendConnector);
		// One frame puts the loaded connector scene in place before the test's own run calls.
		Engine.tick(Program.FRAME_TIME);
	}

	[Fact]
	public void onlineConnectorSignsInOverlaysThePropertiesAndLoadsTheMenuOnce()
	{
		// Ten seconds runs past the eight-second timeout, so a menu load from the timeout on top
		// of the one from the answer would give menuLoads 2.
		reset(sampleProperties);
		startConnector();
		run(10);

		Assert.Equal(1, menuLoads);
		Assert.True(BrainCloudWrapper.GetBC().IsAuthenticated());
		Assert.NotEqual(string.Empty, BrainCloudWrapper.GetInstance().GetStoredProfileId());
		Assert.Equal("https://example.com/more-games/android", PrefsKeysBackend.getAndroidMoreGamesLink(""));
		Assert.Equal(new[] { "https://example.com/in-house-ads/spring.txt" }, InHouseAdController.Instance.adDataUrls);
		Assert.Equal(45f, PrefsKeysBackend.getBackendKeyFloat("ads_threshold_normal_inter_android"));
		Assert.True(PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_SCORE"));
		Assert.Equal(5, PrefsKeysBackend.getBackendKeyInt("rater_maxAskCount"));
		Assert.Equal(250, PrefsKeysBackend.getBackendKeyInt("Garden_0_0_gold"));
	}

	[Fact]
	public void valuesThatDoNotParseKeepThePrefsValueAndBoolTakesOnlyOneAsTrue()
	{
		// Each property checks one parse rule: the int key given 3.5 and the float key given abc
		// do not parse, so the values seeded below stay; a JSON number and a numeric string that
		// parses replace the cached value; a bool key is true only for 1, so 2 gives false over a
		// stored true and the string true leaves it false.
		reset(properties(@"{
			""rater_maxAskCount"": { ""value"": ""3.5"" },
			""rater_starsRequired"": { ""value"": 4 },
			""ads_threshold_normal_video_IOS"": { ""value"": ""abc"" },
			""ads_threshold_start_next_video_IOS"": { ""value"": ""7.5"" },
			""rater_recordRequired"": { ""value"": 2 },
			""ads_hard_admob_ads"": { ""value"": ""1"" },
			""ANALYTICS_REPORT_INTERACTIONS"": { ""value"": ""true"" },
			""Garden_1_0_displayName"": { ""value"": ""Backyard"" } }"));
		// Seeded before the connector starts, so the answers that do not parse have a prefs value
		// to fall back to.
		PrefsKeysBackend.setBackendKeyInt("rater_maxAskCount", 7);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_normal_video_IOS", 33);
		PrefsKeysBackend.setBackendKeyBool("rater_recordRequired", true);
		PrefsKeysBackend.setBackendKeyBool("ads_hard_admob_ads", false);
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_INTERACTIONS", false);

		startConnector();
		run(1);

		// 7 is the seeded value: 3.5 is rejected as an int rather than cut down to 3.
		Assert.Equal(7, RaterController.maxAskCount);
		Assert.Equal(4, RaterController.starsRequired);
		Assert.Equal(33f, AdSettings.threshold_normal_video_IOS);
		Assert.Equal(7.5f, AdSettings.threshold_start_next_video_IOS);
		Assert.False(RaterController.recordRequired);
		Assert.True(AdSettings.hard_admob_ads);
		Assert.False(AnalyticsSettings.REPORT_INTERACTIONS);
		// A string property reaches both the level list and the backend prefs; Garden_1 lands on
		// levels[1], as Garden_0 lands on levels[0] in the other tests.
		Assert.Equal("Backyard", Levels.Instance.levels[1].displayName);
		Assert.Equal("Backyard", PrefsKeysBackend.getBackendKeyString("Garden_1_0_displayName"));
		Assert.Equal(1, menuLoads);
	}

	[Fact]
	public void propertiesFailureOrAResponseWithoutDataKeepsTheCachedSettingsAndGoesToTheMenu()
	{
		reset(properties("not json"));
		PrefsKeysBackend.setBackendKeyInt("rater_maxAskCount", 9);
		PrefsKeysBackend.setAndroidMoreGamesLink("https://cached.example/android");
		// Loads the seeded prefs into RaterController before the connector runs, so the assertion
		// below shows the failed read left them alone.
		BraincloudPrefsManager.readRaterSettingsFromPrefs();

		startConnector();
		run(1);

		Assert.True(hit("BrainCloud", "BCErrorReadPropertiesFirst"));
		Assert.Equal(9, RaterController.maxAskCount);
		Assert.Equal("https://cached.example/android", GlobalURLs.OTHER_GAMES_LINK_GP);
		Assert.Equal(1, menuLoads);

		// Second case: no properties text, and the private success callback is called through
		// reflection with a body that has a status but no data.
		reset();
		PrefsKeysBackend.setBackendKeyInt("rater_maxAskCount", 8);
		BraincloudPrefsManager.readRaterSettingsFromPrefs();
		startConnector();
		typeof(BrainCloudStats).GetMethod("PropertiesSuccess_Callback", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(BrainCloudStats.Instance, new object[] { "{\"status\":200}", null });
		// One frame is enough for the connector to go on to the menu with nothing applied, so
		// maxAskCount keeps the 8 read from prefs.
		Engine.tick(Program.FRAME_TIME);

		Assert.Equal(8, RaterController.maxAskCount);
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);

		// a property without a value throws inside the answer: the loop goes on and the timeout leaves
		reset(properties(@"{ ""rater_maxAskCount"": { ""name"": ""rater_maxAskCount"", ""value"": null } }"));
		startConnector();
		// At 7.8 seconds the connector is still waiting, and by 8.2 the timeout has loaded the
		// menu once.
		run(7.8f);
		Assert.Equal(SceneManager.backendConnector, Application.loadedLevelName);
		run(0.4f);
		Assert.Equal(1, menuLoads);
	}

	[Fact]
	public void signInError202ResetsTheStoredIdsAndGoesToTheMenu()
	{
		reset(sampleProperties);
		// A stored profile id the backend refuses makes sign-in fail with the 202 error.
		PlayerPrefs.SetString(BrainCloudWrapper.PROFILE_ID_KEY, "lost-profile");

		startConnector();
		run(1);

		Assert.True(hit("BrainCloud", "BCErrorAuthenticate202"));
		// After the 202 both stored ids are gone and properties are never requested, yet the menu
		// is still loaded once.
		Assert.False(PlayerPrefs.HasKey(BrainCloudWrapper.PROFILE_ID_KEY));
		Assert.False(PlayerPrefs.HasKey(BrainCloudWrapper.ANONYMOUS_ID_KEY));
		Assert.False(hit("BrainCloud", "BCTryReadPropertiesTotal"));
		Assert.Equal(1, menuLoads);
	}

	[Fact]
	public void offlineGoesStraightToTheMenuWithoutSignIn()
	{
		reset(sampleProperties);
		// Without reachability, the connector makes no sign-in attempt, as the missing
		// authenticate hit shows.
		Application.internetReachability = NetworkReachability.NotReachable;

		startConnector();
		run(1);

		Assert.False(hit("BrainCloud", "BCTryAuthenticateTotal"));
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		Assert.Equal(1, menuLoads);
	}

	[Fact]
	public void noAnswerLeavesAfterEightSecondsOnceAndResumeSignsInAgainWithoutLoadingAScene()
	{
		// With no properties the backend never answers; running two seconds before the start shows
		// that the eight-second timeout counts from the connector load.
		reset();
		run(2);
		startConnector();

		run(7.8f);
		Assert.Equal(SceneManager.backendConnector, Application.loadedLevelName);
		run(0.4f);
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);

		// a backend that answers later, first refusing the stored profile outside the connector
		System.Environment.SetEnvironmentVariable("BRAINCLOUD_PROPERTIES", sampleProperties);
		PlayerPrefs.SetString(BrainCloudWrapper.PROFILE_ID_KEY, "lost-profile");
		// A pause then a resume starts a sign-in outside the connector; this first one is refused
		// with 202 and clears the stored profile.
		Engine.pause(true);
		Engine.pause(false);
		run(1);
		Assert.True(hit("BrainCloud", "BCErrorAuthenticate202"));
		Assert.False(PlayerPrefs.HasKey(BrainCloudWrapper.PROFILE_ID_KEY));

		// The next resume signs in, applies the properties and loads no scene, so the menu count
		// stays at one.
		Engine.pause(false);
		run(1);
		Assert.True(BrainCloudWrapper.GetBC().IsAuthenticated());
		Assert.Equal("https://example.com/more-games/android", GlobalURLs.OTHER_GAMES_LINK_GP);
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		Assert.Equal(1, menuLoads);

		// With the hits cleared, a resume while already signed in must send no new sign-in
		// attempt.
		GoogleAnalyticsV3.GoogleAnalytics.hits.Clear();
		Engine.pause(false);
		Assert.False(hit("BrainCloud", "BCTryAuthenticateTotal"));
	}

	[Fact]
	public void nextLaunchAppliesTheSavedSettingsBeforeAnyBackendAnswer()
	{
		reset(sampleProperties);
		// A full first run saves the sample properties to prefs.
		Program.run();

		// a new process starts from the built-in values
		GlobalURLs.OTHER_GAMES_LINK_GP = "built-in";
		AdSettings.threshold_normal_inter_android = 90;
		RaterController.maxAskCount = 3;
		AnalyticsSettings.REPORT_SCORE = false;
		relaunch();
		Engine.sceneLoading = Program.buildScene;
		new GameObject("SplashScreenOnlyLoading").AddComponent<SplashScreenOnlyLoading>();
		// The loop stops as soon as the connector is loaded, before any backend answer, so the
		// values asserted below were applied from prefs on the way there.
		while (Application.loadedLevelName != SceneManager.backendConnector)
		{
			Engine.tick(Program.FRAME_TIME);
		}

		Assert.Equal("https://example.com/more-games/android", GlobalURLs.OTHER_GAMES_LINK_GP);
		Assert.Equal(45f, AdSettings.threshold_normal_inter_android);
		Assert.Equal(5, RaterController.maxAskCount);
		Assert.True(AnalyticsSettings.REPORT_SCORE);
		Assert.Equal(250, Levels.Instance.levels[0].gold);
	}

	[Fact]
	public void bundleKeysAreKeptPerAppVersionAndTypedKeysReadBack()
	{
		// Bundle keys belong to the current version: values written under 1000 read back until the
		// version becomes 1120, then read as empty, -100 or 0.
		reset();
		PrefsKeysMain.setCurrentVersion(1000);
		PrefsKeysBackend.setBundlesDownloadedForCurrentVersion(true);
		PrefsKeysBackend.setDownloadedBundleUrl("levels", "https://cdn.example/levels");
		PrefsKeysBackend.setDownloadedBundleVersion("levels", 0);
		PrefsKeysBackend.setBundleDownloadUrl("https://cdn.example/");
		PrefsKeysBackend.setBundleUrlSource(3, 12, "https://mirror.example/");
		PrefsKeysBackend.setBundlePrimarySource(2, 12);
		PrefsKeysBackend.setBundleMaxSources(4, 12);

		Assert.True(PrefsKeysBackend.getBundlesDownloadedForVersion(1000));
		Assert.Equal("https://cdn.example/levels", PrefsKeysBackend.getDownloadedBundleUrl("levels"));
		Assert.Equal(0, PrefsKeysBackend.getDownloadedBundleVersion("levels"));
		// The source URL is stored under bundle_urlSource followed by the index and the version, 3
		// and 12 here, as the raw SimpleCrypt read shows.
		Assert.Equal("https://mirror.example/", SimpleCrypt.GetString("bundle_urlSource123"));
		Assert.Equal(2, PrefsKeysBackend.getBundlePrimarySource(12));
		Assert.Equal(4, PrefsKeysBackend.getBundleMaxSources(12));
		// The same index under another version is not found and returns the default given.
		Assert.Equal("default", PrefsKeysBackend.getBundleUrlSource(3, 13, "default"));

		PrefsKeysMain.setCurrentVersion(1120);
		Assert.False(PrefsKeysBackend.getBundlesDownloadedForCurrentVersion());
		Assert.Equal(string.Empty, PrefsKeysBackend.getDownloadedBundleUrl("levels"));
		Assert.Equal(-100, PrefsKeysBackend.getDownloadedBundleVersion("levels"));
		Assert.Equal(string.Empty, PrefsKeysBackend.getBundleDownloadUrl());
		Assert.Equal(0, PrefsKeysBackend.getBundlePrimarySource(13));

		// A bool read of an int key is true only for 1, so 2 gives false despite the true default;
		// a key never set returns the default.
		PrefsKeysBackend.setBackendKeyInt("flag", 2);
		Assert.False(PrefsKeysBackend.getBackendKeyBool("flag", true));
		Assert.True(PrefsKeysBackend.getBackendKeyBool("unset", true));
		Assert.Equal(1, SimpleCrypt.GetInt("analyticsback_unsetInt", 1));
		PrefsKeysBackend.setIOSMoreGamesLink("ios");
		// Setting the iOS link leaves the Android link unset, so its getter returns the fallback.
		Assert.Equal("fallback", PrefsKeysBackend.getAndroidMoreGamesLink("fallback"));
	}
}
