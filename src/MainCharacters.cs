/*
 * Keeps one persistent list of characters with their names, gold prices and unlock flags;
 * loadDataFromPrefs refreshes each unlock flag from PrefsKeys by list index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The characters the player can buy, with their prices.
/// </summary>
public class MainCharacters : MonoBehaviour
{
	[System.Serializable]
	public class CharacterPrefs
	{
		public bool unlocked;
	}

	[System.Serializable]
	public class CharacterData
	{
		public string displayName;
		public int gold;	// the price
		public CharacterPrefs prefsParams = new CharacterPrefs();

		public CharacterData(string displayName, int gold)
		{
			this.displayName = displayName;
			this.gold = gold;
		}
	}

	/// <summary>
	/// List order is the key order for unlocks, so inserting or reordering entries moves stored
	/// unlocks to other characters.
	/// </summary>
	public List<CharacterData> characters = new List<CharacterData>()
	{
		new CharacterData("character 0", 0),
		new CharacterData("character 1", 5000),
		new CharacterData("character 2", 15000)
	};

	private static MainCharacters instance;

	public static MainCharacters Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(MainCharacters)) as MainCharacters;

				if (instance == null)
				{
					instance = new GameObject("MainCharacters").AddComponent<MainCharacters>();
				}

				DontDestroyOnLoad(instance.gameObject);
			}

			return instance;
		}
	}

	/// <summary>
	/// The first character is always unlocked.
	/// </summary>
	public void loadDataFromPrefs()
	{
		for (int i = 0; i < characters.Count; i++)
		{
			// Index 0 is forced open whatever is stored; on a fresh install character 0 reads
			// unlocked while characters 1 and 2 read locked.
			characters[i].prefsParams.unlocked = i == 0 || PrefsKeys.getCharacterUnlocked(i);
		}
	}
}
