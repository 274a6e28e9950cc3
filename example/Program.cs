using UnityEngine;

/// <summary>
/// The start: does the engine's part. It creates the first scene, builds each scene's objects as
/// the engine loads it, and runs the player loop at a fixed step until the main menu.
/// </summary>
public static class Program
{
	public const float FRAME_TIME = 1f / 30;
	public const int FRAME_CAP = 30 * 60;

	/// <summary>
	/// The objects of each scene of the boot chain; the main menu holds none here.
	/// </summary>
	public static void buildScene(string scene)
	{
		switch (scene)
		{
		case SceneManager.splashScreen:
			new GameObject("SplashScreen").AddComponent<SplashScreen>();
			break;
		case SceneManager.secondSplashScreen:
			GameObject splash = new GameObject("SecondSplashScreen");
			splash.AddComponent<SecondSplashScreen>().initializer = splash.AddComponent<PrefsInitializer>();
			break;
		case SceneManager.backendConnector:
			// the stats wake first, so the cached links are applied before the connection starts
			GameObject connector = new GameObject("BrainCloudConnect");
			connector.AddComponent<BrainCloudStats>();
			connector.AddComponent<BrainCloudConnect>();
			break;
		}
	}

	/// <summary>
	/// Runs the boot chain; true when it reached the main menu within the frame cap.
	/// </summary>
	public static bool run()
	{
		Engine.sceneLoading = buildScene;
		new GameObject("SplashScreenOnlyLoading").AddComponent<SplashScreenOnlyLoading>();

		for (int frame = 0; frame < FRAME_CAP; frame++)
		{
			Engine.tick(FRAME_TIME);

			if (Application.loadedLevelName == SceneManager.mainMenu)
			{
				return true;
			}
		}
		return false;
	}

	public static int Main()
	{
		bool reached = run();

		System.Console.WriteLine("scene reached: " + Application.loadedLevelName + " after " + Engine.frameCount + " frames (" + Time.time.ToString("0.00") + " s)");
		System.Console.WriteLine("launch " + PrefsKeysMain.getLaunchCnt() + ", more games: " + GlobalURLs.OTHER_GAMES_LINK_GP);
		return reached ? 0 : 1;
	}
}
