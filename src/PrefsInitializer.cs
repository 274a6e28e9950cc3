using UnityEngine;

/// <summary>
/// Runs once a launch, before anything reads prefs.
/// </summary>
public class PrefsInitializer : MonoBehaviour
{
	/// <summary>
	/// This build's version.
	/// </summary>
	public const int VERSION = 1120;

	/// <summary>
	/// Counts the launch and moves the stored version to the last version.
	/// </summary>
	public void initializeAll()
	{
		PrefsKeysMain.addLaunchCnt(1);

		PrefsKeysMain.setLastVersion(PrefsKeysMain.getCurrentVersion(0));
		PrefsKeysMain.setCurrentVersion(VERSION);
	}
}
