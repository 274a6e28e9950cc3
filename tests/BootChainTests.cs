/*
 * Runs the whole boot chain through Program.run with the sample properties and checks the state it
 * leaves at the main menu, first on a fresh install and then on a second launch over the same
 * prefs. Only the first launch is expected to report enabled reporting to both analytics services
 * and to record a first properties read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;
using static TestSetup;

public class BootChainTests
{
	[Fact]
	public void firstLaunchReachesMainMenuWithSamplePropertiesApplied()
	{
		reset(sampleProperties);

		Assert.True(Program.run());

		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		// The first version is recorded from PrefsInitializer.VERSION on the very first run.
		Assert.Equal(PrefsInitializer.VERSION, PrefsKeysMain.getFirstVersion());
		Assert.True(hit("behaviour", "gameflow", "GameflowReportingEnabled"));
		Assert.Contains(UnityAnalytics.events, e => e.Key == "ReportingEnabled");
		Assert.True(hit("BrainCloud", "BCSuccessReadPropertiesFirst"));
		Assert.Equal("https://example.com/more-games/android", GlobalURLs.OTHER_GAMES_LINK_GP);
		Assert.Equal("https://example.com/more-games/ios", PrefsKeysBackend.getIOSMoreGamesLink(""));
		Assert.Equal(new[] { "https://example.com/in-house-ads/spring.txt" }, InHouseAdController.Instance.adDataUrls);
		Assert.Equal(45f, AdSettings.threshold_normal_inter_android);
		Assert.True(AnalyticsSettings.REPORT_SCORE);
		Assert.Equal(5, RaterController.maxAskCount);
		Assert.Equal(250, Levels.Instance.levels[0].gold);
		Assert.Equal(250, PrefsKeysBackend.getBackendKeyInt("Garden_0_0_gold"));
	}

	[Fact]
	public void returningLaunchTakesTheReturningBranchAndKeepsTheSettings()
	{
		reset(sampleProperties);
		Program.run();

		// relaunch keeps the prefs, so the launch count becomes 2 and the last version equals the
		// current one.
		relaunch(sampleProperties);
		Assert.True(Program.run());

		Assert.Equal(2, PrefsKeysMain.getLaunchCnt());
		Assert.Equal(PrefsInitializer.VERSION, PrefsKeysMain.getLastVersion(0));
		Assert.False(hit("behaviour", "gameflow", "GameflowReportingEnabled"));
		Assert.DoesNotContain(UnityAnalytics.events, e => e.Key == "ReportingEnabled");
		Assert.True(hit("BrainCloud", "BCSuccessAuthenticateTotal"));
		Assert.False(hit("BrainCloud", "BCSuccessAuthenticateFirst"));
		Assert.Equal(250, Levels.Instance.levels[0].gold);
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
	}
}
