using UnityEngine;

/// <summary>
/// Ad thresholds held in static fields, so every scene sees the same values; the backend may
/// replace them and BraincloudPrefsManager caches them.
/// </summary>
public class AdSettings : MonoBehaviour {

	public static float threshold_start_first_inter_IOS = 60;
	public static float threshold_start_next_inter_IOS = 120;
	public static float threshold_normal_inter_IOS = 90;

	public static float threshold_start_first_video_IOS = 60;
	public static float threshold_start_next_video_IOS = 120;
	public static float threshold_normal_video_IOS = 90;

	public static float threshold_start_first_inter_android = 60;
	public static float threshold_start_next_inter_android = 120;
	public static float threshold_normal_inter_android = 90;

	public static float threshold_start_first_video_android = 60;
	public static float threshold_start_next_video_android = 120;
	public static float threshold_normal_video_android = 90;

	public static bool hard_admob_ads = false;
}
