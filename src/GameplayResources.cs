using UnityEngine;

/// <summary>
/// Gold and gems shown in a gameplay scene; Instance is null where no scene holds one.
/// </summary>
public class GameplayResources : MonoBehaviour
{
	public static GameplayResources Instance { get; private set; }

	public int gold;
	public int gems;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Adds to the counters only; the caller keeps the prefs.
	/// </summary>
	public void addResourcesWithoutPrefs(int gold, int gems)
	{
		this.gold += gold;
		this.gems += gems;
	}
}
