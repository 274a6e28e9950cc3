/*
 * Sends gameplay, purchase and opt-in events to Unity Analytics as named custom events, each built
 * from a dictionary of parameters. A lazily created singleton, kept across scene loads, starts the
 * SDK once from Awake, guarded by a flag that SdkStarted can read or reset. Version numbers are
 * sent as strings with a trailing underscore.
 */
using UnityEngine;
using System.Collections.Generic;
using NFH.Tools;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsController : MonoBehaviour {
	
	private static UnityAnalyticsController instance;
	private bool sdkStarted = false;
	
	public static UnityAnalyticsController Instance
		{
			get
			{
				// Reuses a controller already in the scene before creating a new GameObject for
				// one; either way it is marked to survive scene loads.
				if (instance == null)
				{
					instance = GameObject.FindObjectOfType(typeof(UnityAnalyticsController)) as UnityAnalyticsController;
					if (instance == null)
					{
						instance = new GameObject("UnityAnalyticsController").AddComponent<UnityAnalyticsController>();
					}
					
					if (instance != null)
					{
						DontDestroyOnLoad(instance.gameObject);
					}
				}
				
				return instance;
			}
		}
		
		private void StartSDK()
		{
			// The flag makes repeated calls start the SDK only once; setting SdkStarted to false
			// lets a later call start it again.
			if (!sdkStarted)
			{
				UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");
			}
			
			sdkStarted = true;
		}
		
		private void Awake()
		{
			// Goes through Instance so the SDK is started on the singleton, even if this Awake
			// belongs to a second copy.
			Instance.StartSDK();
		}



	public void sendReportingEnabled(bool gameflow, bool behaviour, bool scenes, bool stars, bool leaderboards, bool firstinaps, int appVersion, int firstAppVersion){
		
		Debug.Log( "<color='lime'>UA.send reporting enabled</color>" );

		// appVersion+"_" turns 12 into the string "12_".
		UnityAnalytics.CustomEvent("ReportingEnabled", new Dictionary<string, object>()
		{
			{ "gameflow", gameflow },
			{ "behaviour", behaviour },
			{ "scenes", scenes },
			{ "stars", stars },
			{ "leaderboards", leaderboards },
			{ "firstinaps", firstinaps },
			{ "appVersion", appVersion+"_" },
			{ "firstAppVersion", firstAppVersion+"_" }
		});
		
	}


	
	public void reportStarsAchieved(string level, int starsCount, int timChallengesFinished, string characterName, int appVersion, int firstAppVersion){
		
		Debug.Log( "<color='lime'>UA.send Stars</color>" );
		
		UnityAnalytics.CustomEvent("StarsAchievedFirstTime", new Dictionary<string, object>()
		{
			{ "level", level },
			{ "stars", starsCount },
			{ "attempts", timChallengesFinished },
			{ "character", characterName },
			{ "appVersion", appVersion+"_" },
			{ "firstAppVersion", firstAppVersion+"_" }
		});
		
	}

	public void reportScore(string level, int score_int, string characterName, bool isRecord, int recordScore, int timeChallengesFinishedInThisLevel, float totalTimePlayed, int appVersion){
		
		Debug.Log( "<color='lime'>UA.send score</color>" );
		
		UnityAnalytics.CustomEvent("Score", new Dictionary<string, object>()
			{
				{ "level", level },
				{ "score", score_int },
				{ "record", recordScore },
				{ "isRecord", isRecord },
				{ "attempts", timeChallengesFinishedInThisLevel },
				{ "character", characterName },
				{ "totalTimePlayed", totalTimePlayed },
				{ "appVersion", appVersion+"_" }
			});
		
	}


	
	public void reportLevelGameflow(string level, bool launched, bool tcStarted, bool tcFinished, bool firstTime, int value, float totalTimePlayed, int appVersion, int firstAppVersion){
		
		// tcStarted wins over tcFinished when both are set; otherwise the type stays "launched".
		string type = "launched";
		
		if(tcStarted) type = "timeChallengeStarted";
		else if(tcFinished) type = "timeChallengeFinished";
		
		Debug.Log( "<color='lime'>UA.send level Gameflow : " + type + "</color>" );
		
		// A first-time batch is split: with value 3 the recursive call sends one event with
		// isFirstTime true and value 1, then this call sends value 2 with isFirstTime false; the
		// recursion passes value 1, so it never splits again.
		int tempValue = value;

		//FIRST
		if(firstTime && value > 1){
			reportLevelGameflow(level, launched, tcStarted, tcFinished, true, 1, totalTimePlayed, appVersion, firstAppVersion);
			tempValue--;
			firstTime = false;
		}

		// Zero or negative values send nothing; the event goes out under the name "Score", with
		// flowType telling it apart from reportScore's events.
		if(value > 0){
			UnityAnalytics.CustomEvent("Score", new Dictionary<string, object>()
			{
				{ "level", level },
				{ "flowType", type },
				{ "isFirstTime", firstTime },
				{ "value", tempValue },
				{ "totalTimePlayed", totalTimePlayed },
				{ "appVersion", appVersion+"_" },
				{ "firstAppVersion", firstAppVersion+"_" }
			});
		}
	
	}

	public void reportBuy(string category, string name, bool isFirstAfterInap, float lastInappValue, float totalInapsCount, float totalInapsValues, float totalTimePlayed, int appVersion, int firstAppVersion){
		
		Debug.Log( "<color='lime'>UA.send buy</color>" );
		
		// Inapp totals arrive as floats and are sent as given, alongside the isFirstAfterInap
		// flag.
		UnityAnalytics.CustomEvent("ItemPurchased", new Dictionary<string, object>()
		{
			{ "category", category },
			{ "name", name },
			{ "isFirstAfterInapp", isFirstAfterInap },
			{ "totalInapsCount", totalInapsCount },
			{ "totalInapsValues", totalInapsValues },
			{ "lastInappValue", lastInappValue },
			{ "totalTimePlayed", totalTimePlayed },
			{ "appVersion", appVersion+"_" },
			{ "firstAppVersion", firstAppVersion+"_" }
		});
		
	}


	
	public void reportInapp(string sceneName, float price, float totalInapsCount, float totalInapsValues, float totalTimePlayed, int appVersion, int firstAppVersion){
		
		Debug.Log( "<color='lime'>UA.send inapp</color>" );
		
		UnityAnalytics.CustomEvent("InappPurchase", new Dictionary<string, object>()
		{
			{ "price", price },
			{ "sceneName", sceneName },
			{ "totalInapsCount", totalInapsCount },
			{ "totalInapsValues", totalInapsValues },
			{ "totalTimePlayed", totalTimePlayed },
			{ "appVersion", appVersion+"_" },
			{ "firstAppVersion", firstAppVersion+"_" }
		});

	}

	


	/// <summary>
	/// Exposes the start guard; writing it does not start or stop the SDK by itself.
	/// </summary>
	public bool SdkStarted {
		get {
			return this.sdkStarted;
		}
		set {
			this.sdkStarted = value;
		}
	}
}
