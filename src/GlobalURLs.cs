/// <summary>
/// Built-in links; the backend may replace them (BrainCloudStats).
/// </summary>
public static class GlobalURLs
{
	public static string OTHER_GAMES_LINK = "https://itunes.apple.com/developer/idYOUR_DEVELOPER_ID";
	public static string OTHER_GAMES_LINK_GP = "https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID";
}
