/*
 * Copies tunable game settings between static fields and stored backend keys, in both directions.
 * The settings are ad thresholds on AdSettings, analytics switches on AnalyticsSettings, rater
 * limits on RaterController and per-level economy values in Levels.Instance. Each read method
 * passes the field's current value as the default, so a key that was never written leaves the
 * field as it was. Each save method writes the same key strings its read partner uses, so renaming
 * a key on only one side breaks the round trip. All storage goes through PrefsKeysBackend, which
 * adds its own prefix to every key.
 */
using UnityEngine;

/// <summary>
/// The class holds no instance state, and every member that does work is static, so callers use it
/// without an instance in the scene.
/// </summary>
public class BraincloudPrefsManager : MonoBehaviour {
	
	public BraincloudPrefsManager()
	{
		
	}
	
	public static void saveGlobalSettingsToPrefs()
	{
		
	}
	public static void readGlobalSettingsFromPrefs()
	{
		
	}	
	
	/// <summary>
	/// Loads six float thresholds per platform (first, next and normal, for interstitial and video)
	/// and one bool. For example, the key ads_threshold_normal_video_IOS is looked up as
	/// analyticsback_ads_threshold_normal_video_IOS.
	/// </summary>
	public static void readAdSettingsFromPrefs()
	{
		AdSettings.threshold_start_first_inter_IOS = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_first_inter_IOS", AdSettings.threshold_start_first_inter_IOS);
		AdSettings.threshold_start_next_inter_IOS =  PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_next_inter_IOS", AdSettings.threshold_start_next_inter_IOS);
		AdSettings.threshold_normal_inter_IOS = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_normal_inter_IOS", AdSettings.threshold_normal_inter_IOS);
		AdSettings.threshold_start_first_video_IOS = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_first_video_IOS", AdSettings.threshold_start_first_video_IOS);
		AdSettings.threshold_start_next_video_IOS = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_next_video_IOS", AdSettings.threshold_start_next_video_IOS);
		AdSettings.threshold_normal_video_IOS = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_normal_video_IOS", AdSettings.threshold_normal_video_IOS);
		
		
		AdSettings.threshold_start_first_inter_android = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_first_inter_android", AdSettings.threshold_start_first_inter_android);
		AdSettings.threshold_start_next_inter_android = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_next_inter_android", AdSettings.threshold_start_next_inter_android);
		AdSettings.threshold_normal_inter_android = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_normal_inter_android", AdSettings.threshold_normal_inter_android);
		AdSettings.threshold_start_first_video_android = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_first_video_android", AdSettings.threshold_start_first_video_android);
		AdSettings.threshold_start_next_video_android = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_next_video_android", AdSettings.threshold_start_next_video_android);
		AdSettings.threshold_normal_video_android = PrefsKeysBackend.getBackendKeyFloat("ads_threshold_normal_video_android", AdSettings.threshold_normal_video_android);
		
		
		// The bool is stored as the int 1 or 0, and any other stored number reads back as false.
		AdSettings.hard_admob_ads = PrefsKeysBackend.getBackendKeyBool("ads_hard_admob_ads", AdSettings.hard_admob_ads);
	}
	
	/// <summary>
	/// Reads fourteen bool switches. A switch absent from storage keeps its current value rather
	/// than turning false.
	/// </summary>
	public static void readAnalyticsSettingsFromPrefs()
	{
		AnalyticsSettings.REPORTING_ENABLED = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORTING_ENABLED", AnalyticsSettings.REPORTING_ENABLED);		
		AnalyticsSettings.REPORT_BRAINCLOUD = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_BRAINCLOUD", AnalyticsSettings.REPORT_BRAINCLOUD);		
		AnalyticsSettings.REPORT_STARS = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_STARS", AnalyticsSettings.REPORT_STARS);
		AnalyticsSettings.REPORT_SCENES = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_SCENES", AnalyticsSettings.REPORT_SCENES);
		AnalyticsSettings.REPORT_SOCIAL = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_SOCIAL", AnalyticsSettings.REPORT_SOCIAL);
		AnalyticsSettings.REPORT_GAMEFLOW = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_GAMEFLOW", AnalyticsSettings.REPORT_GAMEFLOW);			
		AnalyticsSettings.REPORT_BUNDLE = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_BUNDLE", AnalyticsSettings.REPORT_BUNDLE);		
		AnalyticsSettings.REPORT_SCORE = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_SCORE", AnalyticsSettings.REPORT_SCORE);		
		AnalyticsSettings.REPORT_INAPPS = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_INAPPS", AnalyticsSettings.REPORT_INAPPS);		
		AnalyticsSettings.REPORT_BUY = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_BUY", AnalyticsSettings.REPORT_BUY);		
		AnalyticsSettings.REPORT_INTERACTIONS = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_INTERACTIONS", AnalyticsSettings.REPORT_INTERACTIONS);		
		AnalyticsSettings.REPORT_ADS = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_ADS", AnalyticsSettings.REPORT_ADS);		
		AnalyticsSettings.REPORT_TIME_MILESTONE = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_TIME_MILESTONE", AnalyticsSettings.REPORT_TIME_MILESTONE);		
		AnalyticsSettings.REPORT_RATER = PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_RATER", AnalyticsSettings.REPORT_RATER);		
	}
	
	/// <summary>
	/// Writes the same fourteen keys that readAnalyticsSettingsFromPrefs reads, each as 1 for true
	/// or 0 for false, so saving and then reading gives back the same values.
	/// </summary>
	public static void saveAnalyticsSettingsToPrefs()
	{
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORTING_ENABLED", AnalyticsSettings.REPORTING_ENABLED);		
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_BRAINCLOUD", AnalyticsSettings.REPORT_BRAINCLOUD);		
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_STARS", AnalyticsSettings.REPORT_STARS);
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_SCENES", AnalyticsSettings.REPORT_SCENES);
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_SOCIAL", AnalyticsSettings.REPORT_SOCIAL);
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_GAMEFLOW", AnalyticsSettings.REPORT_GAMEFLOW);			
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_BUNDLE", AnalyticsSettings.REPORT_BUNDLE);		
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_SCORE", AnalyticsSettings.REPORT_SCORE);		
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_INAPPS", AnalyticsSettings.REPORT_INAPPS);		
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_BUY", AnalyticsSettings.REPORT_BUY);		
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_INTERACTIONS", AnalyticsSettings.REPORT_INTERACTIONS);		
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_ADS", AnalyticsSettings.REPORT_ADS);		
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_TIME_MILESTONE", AnalyticsSettings.REPORT_TIME_MILESTONE);		
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_RATER", AnalyticsSettings.REPORT_RATER);		
	}
	
	/// <summary>
	/// Mirrors readAdSettingsFromPrefs with thirteen identically named keys: twelve floats and one
	/// bool.
	/// </summary>
	public static void saveAdSettingsToPrefs()
	{
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_start_first_inter_IOS", AdSettings.threshold_start_first_inter_IOS);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_start_next_inter_IOS", AdSettings.threshold_start_next_inter_IOS);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_normal_inter_IOS", AdSettings.threshold_normal_inter_IOS);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_start_first_video_IOS", AdSettings.threshold_start_first_video_IOS);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_start_next_video_IOS", AdSettings.threshold_start_next_video_IOS);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_normal_video_IOS", AdSettings.threshold_normal_video_IOS);
		
		
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_start_first_inter_android", AdSettings.threshold_start_first_inter_android);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_start_next_inter_android", AdSettings.threshold_start_next_inter_android);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_normal_inter_android", AdSettings.threshold_normal_inter_android);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_start_first_video_android", AdSettings.threshold_start_first_video_android);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_start_next_video_android", AdSettings.threshold_start_next_video_android);
		PrefsKeysBackend.setBackendKeyFloat("ads_threshold_normal_video_android", AdSettings.threshold_normal_video_android);
		
		
		PrefsKeysBackend.setBackendKeyBool("ads_hard_admob_ads", AdSettings.hard_admob_ads);
	}
	
	/// <summary>
	/// Four of the values are ints, and recordRequired is a bool stored as 1 or 0. Missing keys
	/// keep RaterController's current values.
	/// </summary>
	public static void readRaterSettingsFromPrefs()
	{
		RaterController.requiredLevelLoadsFirstTime = PrefsKeysBackend.getBackendKeyInt("rater_requiredLevelLoadsFirstTime", RaterController.requiredLevelLoadsFirstTime);
		RaterController.requiredLevelLoadsNextTime = PrefsKeysBackend.getBackendKeyInt("rater_requiredLevelLoadsNextTime", RaterController.requiredLevelLoadsNextTime);
		RaterController.maxAskCount = PrefsKeysBackend.getBackendKeyInt("rater_maxAskCount", RaterController.maxAskCount);
		RaterController.recordRequired = PrefsKeysBackend.getBackendKeyBool("rater_recordRequired", RaterController.recordRequired);
		RaterController.starsRequired = PrefsKeysBackend.getBackendKeyInt("rater_starsRequired", RaterController.starsRequired);
	}
	
	/// <summary>
	/// Uses the same key names and types as readRaterSettingsFromPrefs, so the two must change
	/// together.
	/// </summary>
	public static void saveRaterSettingsToPrefs()
	{
		PrefsKeysBackend.setBackendKeyInt("rater_requiredLevelLoadsFirstTime", RaterController.requiredLevelLoadsFirstTime);
		PrefsKeysBackend.setBackendKeyInt("rater_requiredLevelLoadsNextTime", RaterController.requiredLevelLoadsNextTime);
		PrefsKeysBackend.setBackendKeyInt("rater_maxAskCount",RaterController.maxAskCount);
		PrefsKeysBackend.setBackendKeyBool("rater_recordRequired", RaterController.recordRequired);
		PrefsKeysBackend.setBackendKeyInt("rater_starsRequired", RaterController.starsRequired);
	}
	
	/// <summary>
	/// Overrides one level's economy values and display name from storage. The level is located by
	/// its index in Levels.Instance.levels, and every field is assigned through that list entry.
	/// Keys are the level prefix plus the field name; for example, a level whose type prints as T
	/// with number 3 and part 2 reads T_3_2_gold.
	/// </summary>
	public static void readLevelDataFromPrefs(LevelParams level)
	{		
		string prefix = getPrefsPrefixForLevel(level);
		int index = Levels.Instance.getLevelIndex(level);
		// A negative index makes the method return with nothing read, even though the prefix has
		// already been built.
		if(index<0 || index > Levels.Instance.levels.Count)
		{
			return;	
		}	
		
		Levels.Instance.levels[index].pointMultiplier = PrefsKeysBackend.getBackendKeyFloat(prefix + "pointMultiplier", Levels.Instance.levels[index].pointMultiplier);
		Levels.Instance.levels[index].pointsForOneGold  = PrefsKeysBackend.getBackendKeyInt(prefix + "pointsForOneGold",  Levels.Instance.levels[index].pointsForOneGold);
		Levels.Instance.levels[index].gemsOneStar  = PrefsKeysBackend.getBackendKeyInt(prefix + "gemsOneStar",  Levels.Instance.levels[index].gemsOneStar);
		Levels.Instance.levels[index].gemsTwoStar  = PrefsKeysBackend.getBackendKeyInt(prefix + "gemsTwoStar",  Levels.Instance.levels[index].gemsTwoStar);
		Levels.Instance.levels[index].gemsThreeStar  = PrefsKeysBackend.getBackendKeyInt(prefix + "gemsThreeStar",  Levels.Instance.levels[index].gemsThreeStar);
		Levels.Instance.levels[index].pointsOneStar  = PrefsKeysBackend.getBackendKeyInt(prefix + "pointsOneStar",  Levels.Instance.levels[index].pointsOneStar);
		Levels.Instance.levels[index].pointsTwoStar  = PrefsKeysBackend.getBackendKeyInt(prefix + "pointsTwoStar",  Levels.Instance.levels[index].pointsTwoStar);
		Levels.Instance.levels[index].pointsThreeStar  = PrefsKeysBackend.getBackendKeyInt(prefix + "pointsThreeStar",  Levels.Instance.levels[index].pointsThreeStar);
		Levels.Instance.levels[index].gold  = PrefsKeysBackend.getBackendKeyInt(prefix + "gold",  Levels.Instance.levels[index].gold);
		Levels.Instance.levels[index].gems  = PrefsKeysBackend.getBackendKeyInt(prefix + "gems",  Levels.Instance.levels[index].gems);
		
		// The current displayName is the default, so a missing key keeps the existing name instead
		// of the getter's own empty default.
		Levels.Instance.levels[index].displayName = PrefsKeysBackend.getBackendKeyString(prefix+"displayName", Levels.Instance.levels[index].displayName);
	}

	/// <summary>
	/// Builds the key prefix shared by readLevelDataFromPrefs and saveLevelDataToPrefs from type,
	/// number and part number, each followed by an underscore. For example, type printing as T,
	/// number 3 and part 2 give T_3_2_, so gems is stored as T_3_2_gems. Because type goes through
	/// ToString, a change in its printed text changes every key for that level.
	/// </summary>
	public static string getPrefsPrefixForLevel(LevelParams level)
	{
		string ret = level.type.ToString();
		ret+="_";
		ret+=level.number;
		ret+="_";
		ret += level.partNumber;
		ret+="_";
		return ret;
	}
	
	/// <summary>
	/// Writes the same eleven keys that readLevelDataFromPrefs reads, with matching types: a float
	/// for pointMultiplier, a string for displayName and ints for the rest.
	/// </summary>
	public static void saveLevelDataToPrefs(LevelParams level)
	{		
		string prefix = getPrefsPrefixForLevel(level);
		int index = Levels.Instance.getLevelIndex(level);
		// Uses the same index check as the reader, so a negative index saves nothing.
		if(index<0 || index > Levels.Instance.levels.Count)
		{
			return;	
		}	
		
		PrefsKeysBackend.setBackendKeyFloat(prefix + "pointMultiplier",Levels.Instance.levels[index].pointMultiplier);
		PrefsKeysBackend.setBackendKeyInt(prefix + "pointsForOneGold", Levels.Instance.levels[index].pointsForOneGold);
		PrefsKeysBackend.setBackendKeyInt(prefix + "gemsOneStar", Levels.Instance.levels[index].gemsOneStar);
		PrefsKeysBackend.setBackendKeyInt(prefix + "gemsTwoStar",Levels.Instance.levels[index].gemsTwoStar);
		
		PrefsKeysBackend.setBackendKeyInt(prefix + "gemsThreeStar",Levels.Instance.levels[index].gemsThreeStar);
		PrefsKeysBackend.setBackendKeyInt(prefix + "pointsOneStar",Levels.Instance.levels[index].pointsOneStar);
		PrefsKeysBackend.setBackendKeyInt(prefix + "pointsTwoStar",Levels.Instance.levels[index].pointsTwoStar);
		PrefsKeysBackend.setBackendKeyInt(prefix + "pointsThreeStar",Levels.Instance.levels[index].pointsThreeStar);
		
		PrefsKeysBackend.setBackendKeyInt(prefix + "gold",Levels.Instance.levels[index].gold);
		PrefsKeysBackend.setBackendKeyInt(prefix + "gems",Levels.Instance.levels[index].gems);
		
		PrefsKeysBackend.setBackendKeyString(prefix + "displayName",Levels.Instance.levels[index].displayName);
	}
}
