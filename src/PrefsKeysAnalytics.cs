/*
 * Persists analytics opt-in flags and event counters through SimpleCrypt integer storage. Each
 * flag has a getter and setter pair that build the key from a prefix plus a fixed name, storing 1
 * for enabled and 0 for disabled. The isUnity argument picks the "unityAnalytics_" prefix instead
 * of "analytics_", so the two sets of flags are kept apart. Counters are stored under the event
 * name itself.
 */
using UnityEngine;
using NFH.Tools;


public static class PrefsKeysAnalytics
{
    /// <summary>
    /// Default key prefix; with it the social flag lives under "analytics_socialReportingEnabled".
    /// </summary>
    static string prefix = "analytics_";
	static string unity_prefix = "unityAnalytics_";

    static string socialReporting = "socialReportingEnabled";
	/// <summary>
	/// Only a stored value of exactly 1 counts as enabled; a missing key reads as the default 0, so
	/// flags start disabled until set.
	/// </summary>
	public static bool GetSocialReportingEnabled(bool isUnity = false){

		if( SimpleCrypt.GetInt(( isUnity ? unity_prefix : prefix ) + socialReporting, 0) == 1){
			return true;
		}
		else return false;
	}

	/// <summary>
	/// Writes 1 or 0, overwriting any earlier value under the same key.
	/// </summary>
	public static void SetSocialReportingEnabled(bool enabled, bool isUnity = false){
		int aux = 0;
		if(enabled) aux = 1;
		SimpleCrypt.SetInt(( isUnity ? unity_prefix : prefix ) + socialReporting, aux);
	}

	static string gameflowReporting = "gameflowReportingEnabled";
	public static bool GetGameflowReportingEnabled(bool isUnity = false){
		
		// Reads the stored value a second time only to log it, and only for the Unity-prefixed
		// key.
		if(isUnity) Debug.Log( "<color='blue'>GET GAMEFLOW REPORTING " + SimpleCrypt.GetInt(( isUnity ? unity_prefix : prefix ) + gameflowReporting, 0) +"</color>" );
		
		if( SimpleCrypt.GetInt(( isUnity ? unity_prefix : prefix ) + gameflowReporting, 0) == 1){
			return true;
		}
		else return false;
	}
	
	public static void SetGameflowReportingEnabled(bool enabled, bool isUnity = false){
		
		
		if(isUnity) Debug.Log( "<color='blue'>SET GAMEFLOW REPORTING " + enabled.ToString() + "</blue>" );
			
		int aux = 0;
		if(enabled) aux = 1;
		SimpleCrypt.SetInt(( isUnity ? unity_prefix : prefix ) + gameflowReporting, aux);
	}

	static string sceneReporting = "sceneReportingEnabled";
	public static bool GetSceneReportingEnabled(bool isUnity = false){
		
		if( SimpleCrypt.GetInt(( isUnity ? unity_prefix : prefix ) + sceneReporting, 0) == 1){
			return true;
		}
		else return false;
	}
	
	public static void SetSceneReportingEnabled(bool enabled, bool isUnity = false){
		int aux = 0;
		if(enabled) aux = 1;
		SimpleCrypt.SetInt(( isUnity ? unity_prefix : prefix ) + sceneReporting, aux);
	}

	static string starsReporting = "starsReportingEnabled";
	public static bool GetStarsReportingEnabled(bool isUnity = false){
		
		if( SimpleCrypt.GetInt(( isUnity ? unity_prefix : prefix ) + starsReporting, 0) == 1){
			return true;
		}
		else return false;
	}
	
	public static void SetStarsReportingEnabled(bool enabled, bool isUnity = false){
		int aux = 0;
		if(enabled) aux = 1;
		SimpleCrypt.SetInt(( isUnity ? unity_prefix : prefix ) + starsReporting, aux);
	}

	/// <summary>
	/// Separate key from the plain stars flag, so the V2 and non-V2 flags are stored and set
	/// independently.
	/// </summary>
	static string starsReportingV2 = "starsReportingEnabledV2";
	public static bool GetStarsReportingEnabledV2(bool isUnity = false){
		
		if( SimpleCrypt.GetInt(( isUnity ? unity_prefix : prefix ) + starsReportingV2, 0) == 1){
			return true;
		}
		else return false;
	}
	
	public static void SetStarsReportingEnabledV2(bool enabled, bool isUnity = false){
		int aux = 0;
		if(enabled) aux = 1;
		SimpleCrypt.SetInt(( isUnity ? unity_prefix : prefix ) + starsReportingV2, aux);
	}

	/// <summary>
	/// Stored as "retentionReportingEnabled"; only the time-milestone accessors use it, always with
	/// the default prefix.
	/// </summary>
	static string timeMilestoneReporting = "retentionReportingEnabled";
	
	static string leaderboardsReporting = "leaderboardsReportingEnabled";
	public static bool GetLeaderboardsReportingEnabled(bool isUnity = false){
		
		if( SimpleCrypt.GetInt(( isUnity ? unity_prefix : prefix ) + leaderboardsReporting, 0) == 1){
			return true;
		}
		else return false;
	}

	/// <summary>
	/// Uses firstInapsReporting, which is declared below; static field initializers run before any
	/// static method of the class can be called, so the key is set by then.
	/// </summary>
	public static void SetFirstInapsReportingEnabled(bool enabled, bool isUnity = false){
		int aux = 0;
		if(enabled) aux = 1;
		SimpleCrypt.SetInt(( isUnity ? unity_prefix : prefix ) + firstInapsReporting, aux);
	}
	
	static string firstInapsReporting = "firstInapsReportingEnabled";
	public static bool GetFirstInapsReportingEnabled(bool isUnity = false){
		
		if( SimpleCrypt.GetInt(( isUnity ? unity_prefix : prefix ) + firstInapsReporting, 0) == 1){
			return true;
		}
		else return false;
	}

	public static void SetLeaderboardsReportingEnabled(bool enabled, bool isUnity = false){
		int aux = 0;
		if(enabled) aux = 1;
		SimpleCrypt.SetInt(( isUnity ? unity_prefix : prefix ) + leaderboardsReporting, aux);
	}

	static string behaviourReporting = "behaviourReportingEnabled";
	public static bool GetBehaviourReportingEnabled(bool isUnity = false){
		
		if( SimpleCrypt.GetInt(( isUnity ? unity_prefix : prefix ) + behaviourReporting, 0) == 1){
			return true;
		}
		else return false;
	}
	
	public static void SetBehaviourReportingEnabled(bool enabled, bool isUnity = false){
		int aux = 0;
		if(enabled) aux = 1;
		SimpleCrypt.SetInt(( isUnity ? unity_prefix : prefix ) + behaviourReporting, aux);
	}

    /// <summary>
    /// Reads the counter stored under eventName as given, with no prefix; returns 0 if nothing was
    /// stored.
    /// </summary>
    public static int getEventsReported(string eventName, bool isUnity = false)
    {
        return SimpleCrypt.GetInt(eventName, 0);
    }

    public static void setEventsReported(string eventName, int value, bool isUnity = false)
    {
        SimpleCrypt.SetInt(eventName, value);
    }

    /// <summary>
    /// Read, add, write: with 3 stored and value 2 it stores and returns 5; a negative value lowers
    /// the count.
    /// </summary>
    public static int addEventsReported(string eventName, int value, bool isUnity = false)
    {
        value += SimpleCrypt.GetInt(eventName, 0);
        SimpleCrypt.SetInt(eventName, value);
        return value;
    }

    /// <summary>
    /// Takes no isUnity argument, so it always reads the default-prefixed key
    /// "analytics_retentionReportingEnabled".
    /// </summary>
    public static bool GetTimeMilestioneReportingEnabled()
    {
        if (SimpleCrypt.GetInt(prefix + timeMilestoneReporting, 0) == 1)
        {
            return true;
        }
        else return false;
    }

    public static void SetTimeMilestoneReportingEnabled(bool enabled)
    {
        int aux = 0;
        if (enabled) aux = 1;
        SimpleCrypt.SetInt(prefix + timeMilestoneReporting, aux);
    }
}
