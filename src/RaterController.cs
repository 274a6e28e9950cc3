/// <summary>
/// When the game may ask for a rating; the backend may replace these values.
/// </summary>
public static class RaterController
{
	public static int requiredLevelLoadsFirstTime = 5;
	public static int requiredLevelLoadsNextTime = 10;
	public static int maxAskCount = 3;
	public static int starsRequired = 2;
	public static bool recordRequired = false;
}
