using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's levels and the one being played.
/// </summary>
public class Levels : MonoBehaviour
{
	public List<LevelData> levels = new List<LevelData>()
	{
		new LevelData(new LevelParams(PrefsKeys.LevelType.Garden, 0, 0)),
		new LevelData(new LevelParams(PrefsKeys.LevelType.Garden, 1, 0)),
		new LevelData(new LevelParams(PrefsKeys.LevelType.Garden, 2, 0))
	};

	public int activeLevelIndex = -1;
	public bool isLevelActive;

	private static Levels instance;

	public static Levels Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(Levels)) as Levels;

				if (instance == null)
				{
					instance = new GameObject("Levels").AddComponent<Levels>();
				}

				DontDestroyOnLoad(instance.gameObject);
			}

			return instance;
		}
	}

	/// <summary>
	/// -1 when the list has no such level.
	/// </summary>
	public int getLevelIndex(LevelParams level)
	{
		for (int i = 0; i < levels.Count; i++)
		{
			LevelParams p = levels[i].levelParams;
			if (p.type == level.type && p.number == level.number && p.partNumber == level.partNumber)
			{
				return i;
			}
		}
		return -1;
	}

	public LevelParams getActiveLevel()
	{
		return levels[activeLevelIndex].levelParams;
	}

	public void loadDataFromPrefs()
	{
		for (int i = 0; i < levels.Count; i++)
		{
			levels[i].levelPrefs = PrefsKeys.getLevelPrefs(levels[i].levelParams);
		}
	}

	/// <summary>
	/// Makes the level the active one and counts the play; its scene is loaded by
	/// actualLoadSelectedLevel. The one caller runs inside the level's scene already.
	/// </summary>
	public void loadLevel(LevelParams level, bool sceneAlreadyLoaded, bool timeChallenge)
	{
		activeLevelIndex = getLevelIndex(level);
		isLevelActive = true;
		GameState.Instance.timeChallenge = timeChallenge;

		levels[activeLevelIndex].levelPrefs.timesPlayed++;
		PrefsKeys.setLevelPrefs(level, levels[activeLevelIndex].levelPrefs);
		PrefsKeysMain.addLevelsLoaded(1);
	}

	public void actualLoadSelectedLevel()
	{
		Application.LoadLevel(getActiveLevel().makeString());
	}
}
