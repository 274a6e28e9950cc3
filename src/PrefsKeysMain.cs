/// <summary>
/// Key layer over SimpleCrypt for the player's progress, purchases, versions and play statistics.
/// </summary>
public static class PrefsKeysMain
{
	private const string currentVersion = "currentVersion";
	private const string firstVersion = "firstVersion";
	private const string lastVersion = "lastVersion";
	private const string launchCnt = "launchCnt";
	private const string gems = "gems";
	private const string gold = "gold";
	private const string inapsBought = "inapsBought";
	private const string inapsValue = "inapsValue";
	private const string lastInappValue = "lastInappValue";
	private const string adsEnabled = "adsEnabled";
	private const string purchaseMadeSinceLastInapp = "purchaseMadeSinceLastInapp";
	private const string lastInappGameplayTime = "lastInappGameplayTime";
	private const string totalTimePlayed = "totalTimePlayed";
	private const string totalGemsCollected = "totalGemsCollected";
	private const string totalGoldBought = "totalGoldBought";
	private const string totalGemsBought = "totalGemsBought";
	private const string levelsLoaded = "levelsLoaded";
	private const string totalAppActiveCnt = "totalAppActiveCnt";
	private const string lastTimeMilestone = "lastTimeMilestone";

	// versions

	public static int getCurrentVersion(int defaultValue = 1000)
	{
		// With nothing stored this reads 1000 unless a default is passed; PrefsInitializer passes
		// 0, so the first launch moves 0 into lastVersion.
		return SimpleCrypt.GetInt(currentVersion, defaultValue);
	}

	public static void setCurrentVersion(int version)
	{
		SimpleCrypt.SetInt(currentVersion, version);
	}

	/// <summary>
	/// 0 when never stored.
	/// </summary>
	public static int getFirstVersion()
	{
		return SimpleCrypt.GetInt(firstVersion, 0);
	}

	public static void setFirstVersion(int version)
	{
		SimpleCrypt.SetInt(firstVersion, version);
	}

	/// <summary>
	/// The caller chooses the fallback, since no first-launch value is fixed here.
	/// </summary>
	public static int getLastVersion(int defaultValue)
	{
		return SimpleCrypt.GetInt(lastVersion, defaultValue);
	}

	public static void setLastVersion(int version)
	{
		SimpleCrypt.SetInt(lastVersion, version);
	}

	// launches

	public static int getLaunchCnt()
	{
		return SimpleCrypt.GetInt(launchCnt, 0);
	}

	public static void addLaunchCnt(int count)
	{
		// Each add reads the stored count and writes the sum, e.g. a stored 3 plus 1 becomes 4;
		// the other add methods follow the same pattern.
		SimpleCrypt.SetInt(launchCnt, getLaunchCnt() + count);
	}

	/// <summary>
	/// PrefsInitializer counts the launch first, so only the first launch reads 1.
	/// </summary>
	public static bool getFirstLaunch()
	{
		return getLaunchCnt() == 1;
	}

	public static int getTotalAppActiveCnt()
	{
		return SimpleCrypt.GetInt(totalAppActiveCnt, 0);
	}

	public static void addTotalAppActiveCnt(int count)
	{
		// GeneralStatsCounter adds one when counting starts and one on each return from pause.
		SimpleCrypt.SetInt(totalAppActiveCnt, getTotalAppActiveCnt() + count);
	}

	// resources

	public static int getGems()
	{
		return SimpleCrypt.GetInt(gems, 0);
	}

	public static void setGems(int value)
	{
		// Sets the absolute balance, so callers compute the new value themselves.
		SimpleCrypt.SetInt(gems, value);
	}

	public static int getGold(int defaultValue = 0)
	{
		// Gold lets the caller choose the fallback, while gems always falls back to 0.
		return SimpleCrypt.GetInt(gold, defaultValue);
	}

	public static void setGold(int value)
	{
		SimpleCrypt.SetInt(gold, value);
	}

	public static int getTotalGemsCollected(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalGemsCollected, defaultValue);
	}

	public static int getTotalGoldBought()
	{
		return SimpleCrypt.GetInt(totalGoldBought, 0);
	}

	public static void addTotalGoldBought(int value)
	{
		// Purchase totals grow only through these adds; this class never resets them.
		SimpleCrypt.SetInt(totalGoldBought, getTotalGoldBought() + value);
	}

	public static int getTotalGemsBought()
	{
		return SimpleCrypt.GetInt(totalGemsBought, 0);
	}

	public static void addTotalGemsBought(int value)
	{
		SimpleCrypt.SetInt(totalGemsBought, getTotalGemsBought() + value);
	}

	// inapps

	public static int getInapsBought(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(inapsBought, defaultValue);
	}

	public static void addInapsBought(int count)
	{
		SimpleCrypt.SetInt(inapsBought, getInapsBought() + count);
	}

	public static float getInapsValue()
	{
		return SimpleCrypt.GetFloat(inapsValue, 0);
	}

	public static void addInapsValue(float value)
	{
		// Sums as float, e.g. 0.99 then 4.99 stores about 5.98; rounding can leave small
		// differences.
		SimpleCrypt.SetFloat(inapsValue, getInapsValue() + value);
	}

	public static float getLastInappValue()
	{
		return SimpleCrypt.GetFloat(lastInappValue, 0);
	}

	public static void setLastInappValue(float value)
	{
		// Overwrites rather than adds, so only the latest purchase value is kept.
		SimpleCrypt.SetFloat(lastInappValue, value);
	}

	public static void setAdsEnabled(bool enabled)
	{
		// Stored as 1 or 0; this class has no matching getter.
		SimpleCrypt.SetInt(adsEnabled, enabled ? 1 : 0);
	}

	public static bool getPurchaseMadeSinceLastInapp(bool defaultValue)
	{
		// The bool default becomes 1 or 0 for the read, so a missing key returns defaultValue
		// unchanged.
		return SimpleCrypt.GetInt(purchaseMadeSinceLastInapp, defaultValue ? 1 : 0) == 1;
	}

	public static void setPurchaseMadeSinceLastInapp(bool made)
	{
		SimpleCrypt.SetInt(purchaseMadeSinceLastInapp, made ? 1 : 0);
	}

	public static void setLastInappGameplayTime(float time)
	{
		// Stores the time as given; this class has no getter for it.
		SimpleCrypt.SetFloat(lastInappGameplayTime, time);
	}

	// play statistics

	public static float getTotalTimePlayed()
	{
		return SimpleCrypt.GetFloat(totalTimePlayed, 0);
	}

	public static void addTotalTimePlayed(float seconds)
	{
		// While counting, GeneralStatsCounter calls this each frame with Time.deltaTime, e.g.
		// 120.0 plus 0.033 stores 120.033, so the key is read and written every frame.
		SimpleCrypt.SetFloat(totalTimePlayed, getTotalTimePlayed() + seconds);
	}

	public static int getLevelsLoaded()
	{
		return SimpleCrypt.GetInt(levelsLoaded, 0);
	}

	public static void addLevelsLoaded(int count)
	{
		// Levels.loadLevel adds one for each level started.
		SimpleCrypt.SetInt(levelsLoaded, getLevelsLoaded() + count);
	}

	/// <summary>
	/// Index of the last time milestone reported, -1 before the first.
	/// </summary>
	public static int getLastTimeMilestone()
	{
		// The -1 fallback makes index 0 the first milestone reported, since GeneralStatsCounter
		// stores lastMilestone + 1.
		return SimpleCrypt.GetInt(lastTimeMilestone, -1);
	}

	public static void setLastTimeMilestone(int index)
	{
		// GeneralStatsCounter advances this by at most one per frame, so several milestones passed
		// at once are reported on successive frames.
		SimpleCrypt.SetInt(lastTimeMilestone, index);
	}
}
