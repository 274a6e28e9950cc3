/// <summary>
/// Key layer over SimpleCrypt for the player's selections, levels and time challenges.
/// </summary>
public static class PrefsKeys
{
	public enum LevelType
	{
		Garden
	}

	/// <summary>
	/// Cat is the name the upgrade popup uses for Character: one value under two names.
	/// </summary>
	public enum StuffType
	{
		Character,
		Hat,
		Collar,
		Glasses,
		Cat = Character
	}

	/// <summary>
	/// Prefixed keys get a number appended, e.g. selectedStuff_1 for Hat or characterUnlocked_2 for
	/// the third character.
	/// </summary>
	private const string selectedStuff = "selectedStuff_";
	private const string characterUnlocked = "characterUnlocked_";
	private const string timeToUpgradeShown = "timeToUpgradeShown";
	/// <summary>
	/// These global time-challenge counts are separate from the per-level counts stored under
	/// level_ keys.
	/// </summary>
	private const string timeChallengesFinished = "timeChallengesFinished";
	private const string timeChallengesStarted = "timeChallengesStarted";
	private const string characterForceToBuyIndex = "characterForceToBuyIndex";
	private const string forceingCharacterUpgrade = "forceingCharacterUpgrade";
	private const string timeChallengeActive = "timeChallengeActive";
	private const string levelPrefix = "level_";

	/// <summary>
	/// Keyed on the type's number, so Cat and Character share one key.
	/// </summary>
	public static int getSelectedStuff(StuffType type, int defaultValue)
	{
		// Hat, Collar and Glasses get keys 1 to 3 from their enum numbers, so reordering the enum
		// redirects stored selections.
		return SimpleCrypt.GetInt(selectedStuff + (int)type, defaultValue);
	}

	public static void setSelectedStuff(StuffType type, int index)
	{
		SimpleCrypt.SetInt(selectedStuff + (int)type, index);
	}

	public static bool getCharacterUnlocked(int index)
	{
		// Only a stored 1 reads as unlocked; a missing key gives 0, so the character reads as
		// locked.
		return SimpleCrypt.GetInt(characterUnlocked + index, 0) == 1;
	}

	public static bool getTimeToUpgradeShown(int defaultValue)
	{
		// defaultValue is returned when nothing is stored, so a caller passing 1 makes a fresh
		// install read as already shown.
		return SimpleCrypt.GetInt(timeToUpgradeShown, defaultValue) == 1;
	}

	public static int getTimeChallengesFinished(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(timeChallengesFinished, defaultValue);
	}

	public static int getTimeChallengesStarted(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(timeChallengesStarted, defaultValue);
	}

	public static void setCharacterForceToBuyIndex(int index)
	{
		SimpleCrypt.SetInt(characterForceToBuyIndex, index);
	}

	public static void setForceingCharacterUpgrade(bool forcing)
	{
		// Booleans are stored as 1 or 0, matching the == 1 checks in the getters.
		SimpleCrypt.SetInt(forceingCharacterUpgrade, forcing ? 1 : 0);
	}

	public static void setTimeChallengeActive(bool active)
	{
		SimpleCrypt.SetInt(timeChallengeActive, active ? 1 : 0);
	}

	/// <summary>
	/// One level's counters, under keys made from its id.
	/// </summary>
	public static LevelPrefs getLevelPrefs(LevelParams level)
	{
		// Keys look like level_Garden_0_0_timesPlayed and are built from makeString, so changing
		// the enum names or that format leaves stored counts unread, and they restart at 0.
		string key = levelPrefix + level.makeString();
		LevelPrefs prefs = new LevelPrefs();
		prefs.timesPlayed = SimpleCrypt.GetInt(key + "_timesPlayed", 0);
		prefs.timeChallengesStarted = SimpleCrypt.GetInt(key + "_timeChallengesStarted", 0);
		prefs.timeChallengesFinished = SimpleCrypt.GetInt(key + "_timeChallengesFinished", 0);
		return prefs;
	}

	public static void setLevelPrefs(LevelParams level, LevelPrefs prefs)
	{
		string key = levelPrefix + level.makeString();
		// All three counters are written together, so callers pass the whole LevelPrefs even when
		// only one counter changed.
		SimpleCrypt.SetInt(key + "_timesPlayed", prefs.timesPlayed);
		SimpleCrypt.SetInt(key + "_timeChallengesStarted", prefs.timeChallengesStarted);
		SimpleCrypt.SetInt(key + "_timeChallengesFinished", prefs.timeChallengesFinished);
	}
}
