/*
 * Prepares level state for running a level scene directly. It can load level data, write test
 * cosmetics into prefs and start ads, then either loads the configured level or marks it active
 * and hides the loading panel.
 */
using UnityEngine;



public class testLevelData : MonoBehaviour
{
	//
	//-------------------------------------------------------------------------------------//
	//


	public bool useTestData;
	
	public int selectedCat;
	
	/// <summary>
	/// If left unchanged, these defaults of -1 are passed straight to setSelectedStuff.
	/// </summary>
	public int selectedHat				= -1;
	public int selectedCollar			= -1;
	public int selectedGlasses			= -1;
	
	public bool useTestLevelLoading;
	public LevelParams thisLevelParams;
	public bool timeChallenge;

	//
	//-------------------------------------------------------------------------------------//
	//


	private void Awake()
	{
		// test data for developer simulation
		if (useTestData)
		{
			Levels.Instance.loadDataFromPrefs();
			
			// immitate main screen procedure !
			if(LoadingController.Instance == null)
			{
				// Runs only when no LoadingController exists, so a normal run keeps the player's
				// own selection.
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character,selectedCat);
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat,selectedHat);
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Collar,selectedCollar);
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Glasses,selectedGlasses);
			}



			AdvancedAds.Instance.Init();
		}

		if (useTestLevelLoading)
		{
			if(LoadingController.Instance == null)
			{
				Levels.Instance.loadLevel(thisLevelParams, true, timeChallenge);
				
				PrefsKeys.setTimeChallengeActive(timeChallenge);
			}
		}
		else
		{
			// This runs whenever test level loading is off, even when useTestData is off.
			Levels.Instance.activeLevelIndex = Levels.Instance.getLevelIndex(thisLevelParams);
			Levels.Instance.isLevelActive = true;
			
			GameObject loadingPanel = GameObject.Find("LoadingPanel");
			
			if (loadingPanel != null)
			{
				loadingPanel.SetActive(false);
			}
		}
	}
}
