using System;
using BrainCloud.JsonFx.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrainCloud;
using LitJson;


/// <summary>
/// After login, overlays backend global properties onto static settings and caches them in prefs.
/// </summary>
public class BrainCloudStats : MonoBehaviour {



	private string bundle_urlSource1 = string.Empty;
	private string bundle_urlSource2 = string.Empty;
	private string bundle_urlSource3 = string.Empty;

	int bundle_primary = 1;
	int max_source_count = 3;

	bool bundle_isTestMode = false;
	bool bundle_testSpeed = false;

	string bundle_test_name = "unknown";

	string more_games_android = string.Empty;
	string more_games_ios = string.Empty;

	int app_version = 1000;

	string platformName = "ios";



	bool assetBundleInitialized = false;

	JsonData responseJsonData = null;

	IDictionary responseDictionary = null;


	// Ad settings

	[SerializeField] List<string> inHouseAdsUrls = new List<string>();

	public static string filesBaseUrl = "http://sharedprod.braincloudservers.com/s3/portal/g/YOUR_APP_ID/cust/";

	static BrainCloudStats instance = null;

	// Use this for initialization
	void Awake () 
	{
		// Applies cached more-games links at start, so they hold even if the backend is never
		// reached.
		assetBundleInitialized = false;

		DontDestroyOnLoad(gameObject);

		ReadDataFromPrefs ();
	}


	/// <summary>
	/// The result arrives through the callbacks below; each of them leaves the connector scene.
	/// </summary>
	public void ReadGlobalProperties()
	{
		Debug.Log ("readPropertiesTry");
		AnalyticsController.reportBrainCloudReadPropertiesTry ();

		BrainCloudWrapper.GetBC().GlobalAppService.ReadProperties(
			PropertiesSuccess_Callback,
			PropertiesFailure_Callback,
			null);

	}



	public class Stat
	{
		
		public Stat(string aName, int aValue)
		{
			m_statName = aName;
			m_statValue = aValue;
		}
		
		public string m_statName { get; set;}
		public int m_statValue { get; set;}
	}




	

	
	public static BrainCloudStats Instance 
	{
		get 
		{
			if (instance == null) 
			{
				instance =  FindObjectOfType(typeof(BrainCloudStats)) as BrainCloudStats;
				
				if (instance == null)
				{
					instance =  new GameObject("BrainCloudStats").AddComponent<BrainCloudStats>();
					
				} 
				
				DontDestroyOnLoad(instance.gameObject);
			}
			
			return instance;
		}
	}




	/// <summary>
	/// Each getter takes the current link as its fallback, so a missing pref keeps the built-in
	/// link.
	/// </summary>
	private void ReadDataFromPrefs()
	{

		//Global Settings
		GlobalURLs.OTHER_GAMES_LINK = PrefsKeysBackend.getIOSMoreGamesLink (GlobalURLs.OTHER_GAMES_LINK);
		this.more_games_ios = GlobalURLs.OTHER_GAMES_LINK;

		GlobalURLs.OTHER_GAMES_LINK_GP = PrefsKeysBackend.getAndroidMoreGamesLink(GlobalURLs.OTHER_GAMES_LINK_GP);
		this.more_games_android = GlobalURLs.OTHER_GAMES_LINK_GP;

	}


	private void SaveDataToPrefs()
	{
	}





	private void SetAppVersionAndPlatformName()
	{
		this.app_version = PrefsKeysMain.getCurrentVersion(1000);

#if UNITY_IOS
		platformName = "ios";
#else
		platformName = "android";
#endif
	}


	void PropertiesSuccess_Callback(string responseData, object cbObject)
	{
		Debug.Log ("propertiess Success");

		AnalyticsController.reportBrainCloudReadPropertiesSuccess ();



		JsonData jsonData =  JsonMapper.ToObject(responseData);

		// A response without "data" leaves every setting as it was loaded from prefs.
		if(!BrainCloudJsonHelper.JsonDataContainsKey(jsonData, "data"))
		{
			if(Application.loadedLevelName == SceneManager.backendConnector)
				BrainCloudConnect.Instance.loadNextSceneAfterConnector();


			return;//if error

		}

		JsonData data = jsonData["data"];

		// Both must be set before any getPropertyIfKeyExists call below, which reads them.
		responseJsonData = data;

		IDictionary dic = BrainCloudJsonHelper.getDictionaryFromJsonData(data);

		responseDictionary = dic;


		
		// Must run before the in-house key is built, because platformName picks its suffix.
		SetAppVersionAndPlatformName();




		string moreGames_ios_key = "more_games_link_ios";
		string moreGames_android_key = "more_games_link_android";


		if(BrainCloudJsonHelper.tDictionaryContainsKey (dic, moreGames_ios_key))
		{
			// Each property is an object whose "value" field holds the setting, e.g.
			// {"more_games_link_ios": {"value": "..."}}.
			this.more_games_ios = data[moreGames_ios_key]["value"].ToString();
		}


		if(BrainCloudJsonHelper.tDictionaryContainsKey (dic, moreGames_android_key))
		{
			this.more_games_android = data[moreGames_android_key]["value"].ToString();

		}


		setOtherGamesLinks ();

		string inHouseBaseUrl = "in_house_ads_base_url";
		string inHouseActiveNames = "in_house_ads_active_names_" + platformName;


		if(BrainCloudJsonHelper.tDictionaryContainsKey (dic, inHouseBaseUrl) && BrainCloudJsonHelper.tDictionaryContainsKey (dic, inHouseActiveNames))
		{
			setInHouseAdsUrls (data[inHouseBaseUrl]["value"].ToString(), data[inHouseActiveNames]["value"].ToString ());
		}



		// Order per group: load cached values, overlay what the backend sent, then save, so keys
		// absent from the response keep their last cached value.
		BraincloudPrefsManager.readGlobalSettingsFromPrefs ();

		readGlobalSettings ();

		BraincloudPrefsManager.saveGlobalSettingsToPrefs ();




		BraincloudPrefsManager.readAdSettingsFromPrefs ();

		readAdSettings ();

		BraincloudPrefsManager.saveAdSettingsToPrefs ();




		BraincloudPrefsManager.readRaterSettingsFromPrefs ();

		readRaterSettings ();

		BraincloudPrefsManager.saveRaterSettingsToPrefs ();



		BraincloudPrefsManager.readAnalyticsSettingsFromPrefs ();

		readAnalyticsSettings ();

		BraincloudPrefsManager.saveAnalyticsSettingsToPrefs ();




		// Level overrides come last and are skipped when no level list exists.
		readLevelsSettingsIfPossible ();


		if(Application.loadedLevelName == SceneManager.backendConnector)
			BrainCloudConnect.Instance.loadNextSceneAfterConnector();
	}



	/// <summary>
	/// activeCampaigns is comma-separated; empty, "NONE" or "none" adds nothing. With baseUrl "B/",
	/// "spring,promo.json" gives "B/spring.txt" and "B/promo.json".
	/// </summary>
	private void setInHouseAdsUrls(string baseUrl, string activeCampaigns)
	{

		Debug.Log ("propertiess Set in house Ads urls");

		if(activeCampaigns == null 
		   || activeCampaigns == string.Empty 
		   || activeCampaigns == "NONE" 
		   || activeCampaigns == "none")
		{
			return;
		}


		// Names are not trimmed, so "a, b" yields "B/ b.txt" with the space.
		string[] inHouseArray = activeCampaigns.Split(',');

		if(inHouseArray.Length > 0)
		{

			for(int i=0; i<inHouseArray.Length; i++)
			{


				if(!inHouseArray[i].Contains("."))
					inHouseArray[i] += ".txt";

				// Appends to the serialized list, so earlier entries stay ahead of these.
				inHouseAdsUrls.Add(baseUrl + inHouseArray[i]);
			}




			InHouseAdController.Instance.loadAdData(inHouseAdsUrls);

		}

	}



	void setOtherGamesLinks()
	{

		Debug.Log (" TRY setting more games link : " + more_games_android);


		//More Games link Android
		if(more_games_android != string.Empty && more_games_android != "-")
		{

			Debug.Log ("setting more games link : " + more_games_android);

			GlobalURLs.OTHER_GAMES_LINK_GP = more_games_android;
			PrefsKeysBackend.setAndroidMoreGamesLink(more_games_android);

		}


		//More Games link IOS
		if(more_games_ios != string.Empty && more_games_ios != "-")
		{
			GlobalURLs.OTHER_GAMES_LINK = more_games_ios;
			PrefsKeysBackend.setIOSMoreGamesLink(more_games_ios);
		}
	}



	void readGlobalSettings()
	{



	}


	/// <summary>
	/// Each call keeps the current static when the key is absent or fails to parse; the overload
	/// used follows the static's type.
	/// </summary>
	private void readAdSettings()
	{
		AdSettings.threshold_start_first_inter_IOS = getPropertyIfKeyExists ("ads_threshold_start_first_inter_IOS", AdSettings.threshold_start_first_inter_IOS);
		AdSettings.threshold_start_next_inter_IOS = getPropertyIfKeyExists ("ads_threshold_start_next_inter_IOS", AdSettings.threshold_start_next_inter_IOS);
		AdSettings.threshold_normal_inter_IOS = getPropertyIfKeyExists ("ads_threshold_normal_inter_IOS", AdSettings.threshold_normal_inter_IOS);


		AdSettings.threshold_start_first_video_IOS = getPropertyIfKeyExists ("ads_threshold_start_first_video_IOS", AdSettings.threshold_start_first_video_IOS);
		AdSettings.threshold_start_next_video_IOS = getPropertyIfKeyExists ("ads_threshold_start_next_video_IOS", AdSettings.threshold_start_next_video_IOS);
		AdSettings.threshold_normal_video_IOS = getPropertyIfKeyExists ("ads_threshold_normal_video_IOS", AdSettings.threshold_normal_video_IOS);


		AdSettings.threshold_start_first_inter_android = getPropertyIfKeyExists ("ads_threshold_start_first_inter_android", AdSettings.threshold_start_first_inter_android);
		AdSettings.threshold_start_next_inter_android = getPropertyIfKeyExists ("ads_threshold_start_next_inter_android", AdSettings.threshold_start_next_inter_android);
		AdSettings.threshold_normal_inter_android = getPropertyIfKeyExists ("ads_threshold_normal_inter_android", AdSettings.threshold_normal_inter_android);


		AdSettings.threshold_start_first_video_android = getPropertyIfKeyExists ("ads_threshold_start_first_video_android", AdSettings.threshold_start_first_video_android);
		AdSettings.threshold_start_next_video_android = getPropertyIfKeyExists ("ads_threshold_start_next_video_android", AdSettings.threshold_start_next_video_android);
		AdSettings.threshold_normal_video_android = getPropertyIfKeyExists ("ads_threshold_normal_video_android", AdSettings.threshold_normal_video_android);

		AdSettings.hard_admob_ads = getPropertyIfKeyExists ("ads_hard_admob_ads", AdSettings.hard_admob_ads);
	}



	public void readAnalyticsSettings()
	{
		AnalyticsSettings.REPORTING_ENABLED = getPropertyIfKeyExists ("ANALYTICS_REPORTING_ENABLED", AnalyticsSettings.REPORTING_ENABLED);


		AnalyticsSettings.REPORT_BRAINCLOUD = getPropertyIfKeyExists ("ANALYTICS_REPORT_BRAINCLOUD", AnalyticsSettings.REPORT_BRAINCLOUD);

		AnalyticsSettings.REPORT_STARS = getPropertyIfKeyExists ("ANALYTICS_REPORT_STARS", AnalyticsSettings.REPORT_STARS);

		AnalyticsSettings.REPORT_SCENES = getPropertyIfKeyExists ("ANALYTICS_REPORT_SCENES", AnalyticsSettings.REPORT_SCENES);

		AnalyticsSettings.REPORT_SOCIAL = getPropertyIfKeyExists ("ANALYTICS_REPORT_SOCIAL", AnalyticsSettings.REPORT_SOCIAL);

		AnalyticsSettings.REPORT_GAMEFLOW = getPropertyIfKeyExists ("ANALYTICS_REPORT_GAMEFLOW", AnalyticsSettings.REPORT_GAMEFLOW);

		AnalyticsSettings.REPORT_BUNDLE = getPropertyIfKeyExists ("ANALYTICS_REPORT_BUNDLE", AnalyticsSettings.REPORT_BUNDLE);

		AnalyticsSettings.REPORT_SCORE = getPropertyIfKeyExists ("ANALYTICS_REPORT_SCORE", AnalyticsSettings.REPORT_SCORE);

		AnalyticsSettings.REPORT_INAPPS = getPropertyIfKeyExists ("ANALYTICS_REPORT_INAPPS", AnalyticsSettings.REPORT_INAPPS);

		AnalyticsSettings.REPORT_BUY = getPropertyIfKeyExists ("ANALYTICS_REPORT_BUY", AnalyticsSettings.REPORT_BUY);

		AnalyticsSettings.REPORT_INTERACTIONS = getPropertyIfKeyExists ("ANALYTICS_REPORT_INTERACTIONS", AnalyticsSettings.REPORT_INTERACTIONS);

		AnalyticsSettings.REPORT_ADS = getPropertyIfKeyExists ("ANALYTICS_REPORT_ADS", AnalyticsSettings.REPORT_ADS);

		AnalyticsSettings.REPORT_TIME_MILESTONE = getPropertyIfKeyExists ("ANALYTICS_REPORT_TIME_MILESTONE", AnalyticsSettings.REPORT_TIME_MILESTONE);

		AnalyticsSettings.REPORT_RATER = getPropertyIfKeyExists ("ANALYTICS_REPORT_RATER", AnalyticsSettings.REPORT_RATER);



	}


	public void readRaterSettings()
	{
		RaterController.requiredLevelLoadsFirstTime = getPropertyIfKeyExists ("rater_requiredLevelLoadsFirstTime", RaterController.requiredLevelLoadsFirstTime);
		RaterController.requiredLevelLoadsNextTime = getPropertyIfKeyExists ("rater_requiredLevelLoadsNextTime", RaterController.requiredLevelLoadsNextTime);
		RaterController.maxAskCount = getPropertyIfKeyExists ("rater_maxAskCount", RaterController.maxAskCount);
		RaterController.recordRequired = getPropertyIfKeyExists ("rater_recordRequired", RaterController.recordRequired);
		RaterController.starsRequired = getPropertyIfKeyExists ("rater_starsRequired", RaterController.starsRequired);
	}



	/// <summary>
	/// Keys are the level's prefix plus the field name, e.g. prefix + "gold".
	/// </summary>
	public void readLevelSettings(LevelParams level)
	{

		string prefix = BraincloudPrefsManager.getPrefsPrefixForLevel (level);

		int levelIndex = Levels.Instance.getLevelIndex(level);

		// A negative index means the level was not found.
		if(levelIndex < 0 || levelIndex > Levels.Instance.levels.Count)
		{
			return;
		}

		Levels.Instance.levels [levelIndex].pointMultiplier = getPropertyIfKeyExists (prefix + "pointMultiplier", Levels.Instance.levels [levelIndex].pointMultiplier);
		Levels.Instance.levels [levelIndex].pointsForOneGold = getPropertyIfKeyExists (prefix + "pointsForOneGold", Levels.Instance.levels [levelIndex].pointsForOneGold);
		Levels.Instance.levels [levelIndex].gemsOneStar = getPropertyIfKeyExists (prefix + "gemsOneStar", Levels.Instance.levels [levelIndex].gemsOneStar);
		Levels.Instance.levels [levelIndex].gemsTwoStar = getPropertyIfKeyExists (prefix + "gemsTwoStar", Levels.Instance.levels [levelIndex].gemsTwoStar);
		Levels.Instance.levels [levelIndex].gemsThreeStar = getPropertyIfKeyExists (prefix + "gemsThreeStar", Levels.Instance.levels [levelIndex].gemsThreeStar);
		Levels.Instance.levels [levelIndex].pointsOneStar = getPropertyIfKeyExists (prefix + "pointsOneStar", Levels.Instance.levels [levelIndex].pointsOneStar);
		Levels.Instance.levels [levelIndex].pointsTwoStar = getPropertyIfKeyExists (prefix + "pointsTwoStar", Levels.Instance.levels [levelIndex].pointsTwoStar);
		Levels.Instance.levels [levelIndex].pointsThreeStar = getPropertyIfKeyExists (prefix + "pointsThreeStar", Levels.Instance.levels [levelIndex].pointsThreeStar);
		Levels.Instance.levels [levelIndex].gold = getPropertyIfKeyExists (prefix + "gold", Levels.Instance.levels [levelIndex].gold);
		Levels.Instance.levels [levelIndex].gems = getPropertyIfKeyExists (prefix + "gems", Levels.Instance.levels [levelIndex].gems);
		Levels.Instance.levels [levelIndex].displayName = getPropertyIfKeyExists (prefix + "displayName", Levels.Instance.levels [levelIndex].displayName);

	}



	/// <summary>
	/// Same load, overlay, save cycle as the settings groups, done per level.
	/// </summary>
	private void readLevelsSettingsIfPossible()
	{

		if(Levels.Instance == null || Levels.Instance.levels == null || Levels.Instance.levels.Count < 1)
		{
			return;
		}


		int count = Levels.Instance.levels.Count;
		for(int i=0; i<count; i++)
		{

			BraincloudPrefsManager.readLevelDataFromPrefs (Levels.Instance.levels [i].levelParams);

			readLevelSettings(Levels.Instance.levels[i].levelParams);

			BraincloudPrefsManager.saveLevelDataToPrefs (Levels.Instance.levels [i].levelParams);
		}

	}




	/// <summary>
	/// On failure all settings keep the values loaded from prefs.
	/// </summary>
	private void PropertiesFailure_Callback(int statusCode, int reasonCode, string responseData, object cbObject)
	{
		Debug.Log ("propertiess FAILURE");
		AnalyticsController.reportBrainCloudReadPropertiesError ();


		Debug.LogError(responseData);


		if(Application.loadedLevelName == SceneManager.backendConnector)
			BrainCloudConnect.Instance.loadNextSceneAfterConnector();
	}




	/// <summary>
	/// Takes the value as text with no parsing.
	/// </summary>
	public string getPropertyIfKeyExists(string key, string valueToReplace)
	{

		if(BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
		{
			valueToReplace = responseJsonData[key]["value"].ToString();
		}


		return valueToReplace;

	}



	/// <summary>
	/// "3" gives 3; "3.5" or "abc" keeps the fallback.
	/// </summary>
	public int getPropertyIfKeyExists(string key, int valueToReplace)
	{
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
		{
		
			string jsonStringValue = responseJsonData[key]["value"].ToString();

			int tryingInt = valueToReplace;

			if( int.TryParse(jsonStringValue, out tryingInt) )
				return tryingInt;

		}
		
		
		return valueToReplace;
		
	}


	/// <summary>
	/// float.TryParse follows the current culture, so "0.5" can fail on comma-decimal devices and
	/// keep the fallback.
	/// </summary>
	public float getPropertyIfKeyExists(string key, float valueToReplace)
	{
		
		if(BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
		{
			string jsonStringValue = responseJsonData[key]["value"].ToString();
			
			float tryingFloat = valueToReplace;
			
			if( float.TryParse(jsonStringValue, out tryingFloat) )
				return tryingFloat;
			
		}
		
		
		return valueToReplace;
		
	}


	/// <summary>
	/// Integer 1 gives true and any other integer false; text such as "true" does not parse and
	/// keeps the fallback.
	/// </summary>
	public bool getPropertyIfKeyExists(string key, bool valueToReplace)
	{

		if(BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
		{
			string jsonStringValue = responseJsonData[key]["value"].ToString();
			
			int tryingInt = valueToReplace ? 1 : 0;
			
			if( int.TryParse(jsonStringValue, out tryingInt) )
				
			{
				if(tryingInt == 1)return true;
				else return false;
			}
			
		}
		
		
		return valueToReplace;
		
	}


}
