/*
 * Holds static on/off switches for analytics reporting: one master flag plus one per report
 * category, readable and writable from anywhere at runtime.
 */
using UnityEngine;
using NFH.Tools;

public class AnalyticsSettings : MonoBehaviour {

	public static bool REPORTING_ENABLED = true;

	public static bool REPORT_BRAINCLOUD = true;
    public static bool REPORT_STARS = true;
    public static bool REPORT_SCENES = true;
    public static bool REPORT_SOCIAL = true;
    public static bool REPORT_GAMEFLOW = true;
    public static bool REPORT_INAPPS = true;
    public static bool REPORT_BUY = true;
    public static bool REPORT_ADS = true;
    /// <summary>
    /// Bundle, score and interaction reporting start off; every other flag starts on.
    /// </summary>
    public static bool REPORT_BUNDLE = false;
    public static bool REPORT_SCORE = false;
    public static bool REPORT_INTERACTIONS = false;
	public static bool REPORT_TIME_MILESTONE = true;
	public static bool REPORT_RATER = true;
}
