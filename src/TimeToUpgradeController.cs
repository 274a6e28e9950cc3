using UnityEngine;

// Deals with the upgrade popup conditions all by itself - so creation of popup requires no if's
internal static class TimeToUpgradeController
{
	private const bool DEBUG = true;
	private const bool UPGRADE_POPUP_ENABLED = true;

	//-------------------------------------//

	public const int CHARACTER_FORCED_INDEX_FIRST	= 1;
	public const int CHARACTER_FORCED_INDEX_SECOND	= 2;
	
	//-------------------------------------//

	private static LevelParams FORCED_LEVEL_FIRST	= new LevelParams(PrefsKeys.LevelType.Garden, 0, 0);
	private static LevelParams FORCED_LEVEL_SECOND	= new LevelParams(PrefsKeys.LevelType.Garden, 2, 0);
	
	
	// only shown when upgrade appears - to check if popup should be shown
	private static bool shouldPopupAppear	= false;
	
	// only shown when upgrade appears
	private static bool goldCondition	= false;
	
	// when player buys selected forced cat - this setting is on
	private static bool catBought	= false;
	private static bool catBought_FIRST	= false;
	private static bool catBought_SECOND= false;
	
	private static bool forceFirstCharacter	= false;
	private static bool forceSecondCharacter= false;
	
	
	//-------------------------------------//

// if active player can see upgrade popup	
	public static bool shouldAppear()
	{
		Debug.Log("<color=red> SHOULD APPEAR: " + shouldPopupAppear + "</color>");
		Debug.Log("<color=red> FORCE FIRST: " + forceFirstCharacter + "</color>");
		Debug.Log("<color=red> FORCE SECOND: " + forceSecondCharacter + "</color>");
		
		// Needs a successful checkConditions run plus one forced character chosen.
		return shouldPopupAppear && (forceFirstCharacter || forceSecondCharacter);
	}
	
	public static bool shouldAppearOnStart()
	{
		return shouldPopupAppear && !catBought_FIRST && forceFirstCharacter;
	}
	
	// Checks if should appear and wont appear if it has already been shown
	public static void checkConditions(int currentGold = 0)
	{
		Debug.Log("<color=lime> SELECTED CAT </color><color=yellow>" + PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Cat, 0) + "</color>");
		Debug.Log("<color=lime> SELECTED LEVEL </color><color=yellow>" + 
			Levels.Instance.getActiveLevel().type + " " + 
			Levels.Instance.getActiveLevel().number + " " + 
			Levels.Instance.getActiveLevel().partNumber + "</color>");
		
		// no popup
		if (PrefsKeys.getTimeToUpgradeShown(0))
		{
			Debug.Log("<color=lime> TimeToUpgradeShown! </color>");
			shouldPopupAppear = false;
			return;
		}
		
		// no popup
		if (GameState.Instance.timeChallenge || GameState.Instance.timeChallengeStarting)
		{
			shouldPopupAppear = false;
			return;
		}
		
		Debug.Log("<color=lime> CHECK CONDITIONS  [1] </color>");
		
		// if forced character needs to be loaded
		if (Levels.Instance.getActiveLevel().type == FORCED_LEVEL_FIRST.type &&
			Levels.Instance.getActiveLevel().number == FORCED_LEVEL_FIRST.number &&
			Levels.Instance.getActiveLevel().partNumber == FORCED_LEVEL_FIRST.partNumber)
		{
			Debug.Log("<color=lime> CHECK CONDITIONS  [1A] </color>");
			// already bought
			if (catBought_FIRST)
			{
				shouldPopupAppear = false;
				return;
			}
			
			Debug.Log("<color=lime> CHECK CONDITIONS  [2A] </color>");
			// player is using character
			if (playerUsingCharacterToForce(CHARACTER_FORCED_INDEX_FIRST))
			{
				catBought_FIRST = true;
				shouldPopupAppear = false;
				return;
			}
			
			Debug.Log("<color=lime> CHECK CONDITIONS  [3A] </color>");
			// player has bought some other better character
			if (playerUnlockedBetterCharacter(CHARACTER_FORCED_INDEX_FIRST))
			{
				catBought_FIRST = true;
				shouldPopupAppear = false;
				return;
			}
			
			Debug.Log("<color=lime> CHECK CONDITIONS  [4A] </color>");
			// The first forced character is offered without any gold check.
			forceFirstCharacter = true;
			
			forceSecondCharacter = false;
		}
		else if (Levels.Instance.getActiveLevel().number >= FORCED_LEVEL_SECOND.number)
		{
			Debug.Log("<color=lime> CHECK CONDITIONS  [1B] </color>");
			// already bought
			if (catBought_SECOND)
			{
				shouldPopupAppear = false;
				return;
			}
			
			Debug.Log("<color=lime> CHECK CONDITIONS  [2B] </color>");
			// player is using character
			if (playerUsingCharacterToForce(CHARACTER_FORCED_INDEX_SECOND))
			{
				catBought_SECOND = true;
				shouldPopupAppear = false;
				return;
			}
			
			Debug.Log("<color=lime> CHECK CONDITIONS  [3B] </color>");
			// player has bought some other better character
			if (playerUnlockedBetterCharacter(CHARACTER_FORCED_INDEX_FIRST))
			{
				catBought_SECOND = true;
				shouldPopupAppear = false;
				return;
			}
			
			Debug.Log("<color=lime> CHECK CONDITIONS  [4B] </color>");
			// player doesnt have enough gold
			if (!checkGoldCondition(currentGold, CHARACTER_FORCED_INDEX_SECOND))
			{
				shouldPopupAppear = false;
				return;
			}
			
			Debug.Log("<color=lime> CHECK CONDITIONS  [5B] </color>");
			forceFirstCharacter = false;
			
			forceSecondCharacter = true;
		}
		else
		{
			Debug.Log("<color=lime> CHECK CONDITIONS  [1C] </color>");
			
			shouldPopupAppear = false;
			return;
		}
		
		Debug.Log("<color=lime> CHECK CONDITIONS  [1D] </color>");
		
		shouldPopupAppear = true;
	}
	
	
	// helper
	private static bool playerUsingCharacterToForce(int forcedCharacterIndex)
	{
		int selectedCatIndex = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Cat, 0);
		
		if (selectedCatIndex == forcedCharacterIndex)
		{
			return true;
		}
		
		return false;
	}
	
	// helper
	// player has better character and shouldnt see upgrade window
	private static bool playerUnlockedBetterCharacter(int forcedCharacterIndex)
	{
		// Any unlocked character with an index above forcedCharacterIndex counts as better.
		for (int i = 0; i < MainCharacters.Instance.characters.Count; i++)
		{
			if (i > forcedCharacterIndex && MainCharacters.Instance.characters[i].prefsParams.unlocked)
			{
				return true;
			}
		}
		
		return false;
	}
	
	// helper
	private static bool checkGoldCondition(int currentGold, int catIndex)
	{	
		Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [1] </color>");
		// A currentGold of 0 or less means none was passed in, so the saved gold from prefs is
		// used instead.
		if (currentGold > 0)
		{
			Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [2] </color>");

			if (currentGold < MainCharacters.Instance.characters[catIndex].gold)
			{
				Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [3] </color>");

				return false;
			}
			else
			{
				Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [4] </color>");

				return true;
			}
		}
		else
		{
			if (PrefsKeysMain.getGold(0) < MainCharacters.Instance.characters[catIndex].gold)
			{
				Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [5] </color>");

				return false;
			}
			else
			{
				Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [6] </color>");

				return true;
			}
		}
	}
	
	
	// call this when leaving to game menu when end of level or time challenge occurs
	// this should be called inside LevelEndedPopup - and only saves prefs if time to upgrade popup was shown
	// call after  MainCharacters.Instance.saveDataToPrefs();
	public static void savePrefs()
	{
		// if popup should have appeared then save whether it appeared or not
		if (shouldPopupAppear)
		{
			// if player is using character UI has opened forced to this character
			if (forceFirstCharacter)
			{
				PrefsKeys.setCharacterForceToBuyIndex(CHARACTER_FORCED_INDEX_FIRST);
				PrefsKeys.setForceingCharacterUpgrade(true);
			}
			else if (forceSecondCharacter)
			{
				PrefsKeys.setCharacterForceToBuyIndex(CHARACTER_FORCED_INDEX_SECOND);
				PrefsKeys.setForceingCharacterUpgrade(true);
			}
			else
			{
				PrefsKeys.setForceingCharacterUpgrade(false);
				PrefsKeys.setCharacterForceToBuyIndex(-1);
			}
		}
		else
		{
			PrefsKeys.setForceingCharacterUpgrade(false);
			PrefsKeys.setCharacterForceToBuyIndex(-1);
		}
	}
}
