/// <summary>
/// Scene names of the boot chain.
/// </summary>
public static class SceneManager
{
	public const string splashScreen		= "SplashScreen";
	public const string secondSplashScreen	= "SecondSplashScreen";
	public const string backendConnector	= "BackendConnector";
	public const string mainMenu			= "MainMenu";
}
