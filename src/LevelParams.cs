/// <summary>
/// Identifies a level by type, number and part.
/// </summary>
[System.Serializable]
public class LevelParams
{
	public PrefsKeys.LevelType type;
	public int number;
	public int partNumber;

	public LevelParams(PrefsKeys.LevelType type, int number, int partNumber)
	{
		this.type = type;
		this.number = number;
		this.partNumber = partNumber;
	}

	/// <summary>
	/// The level's id, e.g. "Garden_0_1"; it is also the name of the level's scene.
	/// </summary>
	public string makeString()
	{
		return type + "_" + number + "_" + partNumber;
	}
}

/// <summary>
/// What the player did in one level, kept in prefs.
/// </summary>
[System.Serializable]
public class LevelPrefs
{
	public int timesPlayed;
	public int timeChallengesStarted;
	public int timeChallengesFinished;
}

/// <summary>
/// One level's rewards and scoring; the backend may override them (BraincloudPrefsManager).
/// </summary>
[System.Serializable]
public class LevelData
{
	public LevelParams levelParams;
	public LevelPrefs levelPrefs = new LevelPrefs();
	public float pointMultiplier = 1;
	public int pointsForOneGold;
	public int gemsOneStar;
	public int gemsTwoStar;
	public int gemsThreeStar;
	public int pointsOneStar;
	public int pointsTwoStar;
	public int pointsThreeStar;
	public int gold;
	public int gems;
	public string displayName = string.Empty;

	public LevelData(LevelParams levelParams)
	{
		this.levelParams = levelParams;
	}
}
