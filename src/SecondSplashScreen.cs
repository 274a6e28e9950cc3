using UnityEngine;
using System;

/// <summary>
/// Boot scene: loads saved data, picks a language, sets analytics flags and backend settings, then
/// loads the backend connector scene.
/// </summary>
public class SecondSplashScreen : MonoBehaviour
{
	public PrefsInitializer initializer;
	
	//--------------------------------------------------------------//
	
	// Use this for initialization
	private void Start()
	{
		Debug.Log("start1");
		// Prefs have to be initialized before Levels and MainCharacters read from them.
		initializer.initializeAll();
		
		// load data
		Levels.Instance.loadDataFromPrefs();

		MainCharacters.Instance.loadDataFromPrefs();

		GeneralStatsCounter.Instance.StartStatsCounter();
		
		Debug.Log("start2");
		// The system language is used only if it appears in knownLanguages; otherwise the current
		// language is kept.
		for (int i = 0; i < Localization.knownLanguages.Length; i++)
		{
			if (Localization.knownLanguages[i] == Application.systemLanguage.ToString())
			{
				Localization.language = Application.systemLanguage.ToString();
			}
		}

		Debug.Log("start3");
		if (PrefsKeysMain.getFirstLaunch())
		{
			Debug.Log("start3.1");
			// set first game version to  version  existing
			PrefsKeysMain.setFirstVersion(PrefsKeysMain.getCurrentVersion(1000));


			// enable analytics right at the start
			AnalyticsController.enableGameflowReporting(true);
			AnalyticsController.enableSceneReporting(true);
			AnalyticsController.enableBehaviourReporting(true);

			Debug.Log("start3.1.1");
			// careful with these
			AnalyticsController.enableSocialReporting(true);
			AnalyticsController.enableStarsReporting(true);
			
			Debug.Log("start3.1.2");
			AnalyticsController.enableStarsReportingV2(true);
			AnalyticsController.enableTimeMilestoneReporting(true);
			
			// here added level reporting
			bool reportLevelsHeavy = false;

			Debug.Log("start3.2");
			// Level reporting stays off here because reportLevelsHeavy is false.
			AnalyticsController.enableReporting(true, true, false, true, reportLevelsHeavy, true);
			
			Debug.Log("start3.3");
		}
		else
		{
			Debug.Log("start3.4");
			// A stored 0 here marks an install from before this key existed; it is changed to -1
			// so it can be told apart from a real first version.
			if (PrefsKeysMain.getFirstVersion() == 0)
			{
				PrefsKeysMain.setFirstVersion(-1);	// game was updated to a version that has this variable
			}

			// if user updated and this is new levels version - report level big analytics
			if (PrefsKeysMain.getLastVersion(0) < 1120)
			{
				int levelsCount = Levels.Instance.levels.Count;

				Debug.Log("start3.5");
				AnalyticsController.enableReporting(false, true, false, false, false, false);

				Debug.Log("start3.6");
				// Send initial level specific info to AnalyticsController
				if (levelsCount > 0)
				{
					string levelHash;	// basically levelParams.makeString
					LevelPrefs levelPrefs;

					for (int i = 0 ; i < levelsCount; ++i)
					{
						levelHash = Levels.Instance.levels[i].levelParams.makeString();
						levelPrefs = Levels.Instance.levels[i].levelPrefs;

						if (levelPrefs.timesPlayed > 0)
						{
							AnalyticsController.reportLevelLaunched(levelHash, levelPrefs.timesPlayed);
	
							// Finished challenges are reported only when some were started, and
							// nothing is reported for levels never played.
							if (levelPrefs.timeChallengesStarted > 0)
							{
								AnalyticsController.reportTimeChallenge(levelHash, false, levelPrefs.timeChallengesStarted);

								if (levelPrefs.timeChallengesFinished > 0)
								{
									AnalyticsController.reportTimeChallenge(levelHash, true, levelPrefs.timeChallengesFinished);
								}
							}
						}
					}
				}
			}
		}
		
		// enable GeneralStatsCounter
		Debug.Log("start3.7");
		GeneralStatsCounter.Instance.enableAnalytics(true);

		Debug.Log("start3.8");
		// check android version
		int androidVersion = 0;
		string sysVersion = SystemInfo.operatingSystem;
		// IndexOf runs before the null check, so a null string would already fail at this line.
		int index = sysVersion.IndexOf("API-");

		// only Android reports an API level ("Mac OS" or "Windows" should never contain it, but check to be safe)
		if(sysVersion != null && index >= 0 && !sysVersion.Contains("Mac OS") && !sysVersion.Contains("Windows"))	
		{
			// Reads exactly two digits after "API-", e.g. "API-23" gives 23; a one-digit or
			// non-numeric level makes int.Parse throw.
			androidVersion = int.Parse(sysVersion.Substring(index+4, 2));
			
			// if Android 21 or above AND this language is not supported then change it to english
			if (androidVersion >= 21)
			{
				// From API 21 up, Japanese, Chinese and Korean fall back to English.
				if (Localization.language == "Japanese" ||
					Localization.language == "Chinese" ||
					Localization.language == "Korean")
				{
					Localization.language = "English";
				}
			}
		}

		// If found any problems with system versions where Polish is not supported even though the language string is known..
		if (Localization.language == "Polish")
		{
			Localization.language = "English";
		}

		Debug.Log("start3.9");
		BraincloudPrefsManager.readAnalyticsSettingsFromPrefs();
		Debug.Log("start3.10");
		BraincloudPrefsManager.readAdSettingsFromPrefs();
		Debug.Log("start3.11");
		BraincloudPrefsManager.readGlobalSettingsFromPrefs();
		Debug.Log("start3.12");
		BraincloudPrefsManager.readRaterSettingsFromPrefs();
		Debug.Log("start3.13");
		
		// Level data read from backend prefs is applied to every level in order; an empty or
		// missing list skips this step.
		if(Levels.Instance != null && Levels.Instance.levels != null && Levels.Instance.levels.Count > 0)
		{
			int _count = Levels.Instance.levels.Count;
			for(int i =0;i < _count ;++i)
			{
				BraincloudPrefsManager.readLevelDataFromPrefs( Levels.Instance.levels[i].levelParams);
			}
		}
		Debug.Log("start3.14");

		// load next scene
		loadNextScene();
	}
	
	private void loadNextScene()
	{
		Application.LoadLevel(SceneManager.backendConnector);
	}

}
