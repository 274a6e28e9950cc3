/*
 * Static product table for seven in-app packs: each has a store key, display name, dollar cost,
 * gem amount and gold amount as constants. Lookups by enum return key, name, cost, gems or gold,
 * and lookups by key string return name, cost, gems or gold, each a switch over the seven entries.
 * An unmatched value logs the same error and returns an empty string or zero, so callers keep
 * running and grant nothing.
 */
using UnityEngine;

public static class InAppValues {
	/// <summary>
	/// Values run 0 to 6; an integer cast outside that range reaches the default branch of every
	/// lookup.
	/// </summary>
	public enum InAppType{
		InApp_1 = 0,
		InApp_2 = 1,
		InApp_3 = 2,
		InApp_4 = 3,
		InApp_5 = 4,
		InApp_6 = 5,
		InApp_7 = 6
	};
	
	/// <summary>
	/// InAppAndroid registers these keys with the store, and purchase results come back with the
	/// same strings, which the string lookups match exactly and case sensitively.
	/// </summary>
	public const string InApp_1_Key = "mixed_pack_2_dog";
	public const string InApp_1_Name = "starter pack";
	/// <summary>
	/// InAppController reports cost to analytics and adds it to purchase statistics; InAppData
	/// shows it followed by a dollar sign.
	/// </summary>
	public const float InApp_1_Cost = 1.99f; // the price in dollars
	public const int InApp_1_Gems = 15;
	/// <summary>
	/// Shop entries show gold in whole thousands, so an amount below 1000 would display as 0k.
	/// </summary>
	public const int InApp_1_Gold = 8000; 
	
	public const string InApp_2_Key = "gem_pack_5_dog";
	public const string InApp_2_Name = "Small box of gems";
	public const float InApp_2_Cost = 4.99f; // the price in dollars
	public const int InApp_2_Gems = 75;
	/// <summary>
	/// A zero amount hides this resource's container on the shop entry and centers the other one.
	/// </summary>
	public const int InApp_2_Gold = 0; 
	
	public const string InApp_3_Key = "gold_pack_10_dog";
	public const string InApp_3_Name = "Bowl of gold";
	public const float InApp_3_Cost = 9.99f; // the price in dollars
	public const int InApp_3_Gems = 0;
	public const int InApp_3_Gold = 75000; 
	
	public const string InApp_4_Key = "gem_pack_10_dog";
	public const string InApp_4_Name = "Bowl of gems";
	public const float InApp_4_Cost = 9.99f; // the price in dollars
	public const int InApp_4_Gems = 165;
	public const int InApp_4_Gold = 0; 
	
	public const string InApp_5_Key = "gem_pack_20_dog";
	public const string InApp_5_Name = "Box of gems";
	public const float InApp_5_Cost = 19.99f; // the price in dollars
	public const int InApp_5_Gems = 370;
	public const int InApp_5_Gold = 0; 

	public const string InApp_6_Key = "mixed_pack_50_dog";
	public const string InApp_6_Name = "Bill Doggs";
	public const float InApp_6_Cost = 49.99f; // the price in dollars
	public const int InApp_6_Gems = 1000;
	public const int InApp_6_Gold = 50000;

	public const string InApp_7_Key = "mixed_pack_100_dog";
	public const string InApp_7_Name = "Dog of wall street";
	public const float InApp_7_Cost = 99.99f; // the price in dollars
	public const int InApp_7_Gems = 2200;
	public const int InApp_7_Gold = 150000;

	/// <summary>
	/// Maps a shop entry type to its store key; the default branch logs and returns an empty
	/// string.
	/// </summary>
	public static string getKey(InAppType type){
		switch(type){
		case InAppType.InApp_1:
			return InApp_1_Key;
		case InAppType.InApp_2:
			return InApp_2_Key;
		case InAppType.InApp_3:
			return InApp_3_Key;
		case InAppType.InApp_4:
			return InApp_4_Key;
		case InAppType.InApp_5:
			return InApp_5_Key;
		case InAppType.InApp_6:
			return InApp_6_Key;
		case InAppType.InApp_7:
			return InApp_7_Key;
		default:
			LogError();
			return string.Empty;
		}
	}

	public static string getName(InAppType type){
		switch(type){
		case InAppType.InApp_1:
			return InApp_1_Name;
		case InAppType.InApp_2:
			return InApp_2_Name;
		case InAppType.InApp_3:
			return InApp_3_Name;
		case InAppType.InApp_4:
			return InApp_4_Name;
		case InAppType.InApp_5:
			return InApp_5_Name;
		case InAppType.InApp_6:
			return InApp_6_Name;
		case InAppType.InApp_7:
			return InApp_7_Name;
		default:
			LogError();
			return string.Empty;
		}
	}

	/// <summary>
	/// Takes ids from billing results; an id outside the table, such as one of InAppAndroid's test
	/// ids, logs an error and yields an empty name.
	/// </summary>
	public static string getName(string product_id){
		switch(product_id){
		case InApp_1_Key:
			return InApp_1_Name;
		case InApp_2_Key:
			return InApp_2_Name;
		case InApp_3_Key:
			return InApp_3_Name;
		case InApp_4_Key:
			return InApp_4_Name;
		case InApp_5_Key:
			return InApp_5_Name;
		case InApp_6_Key:
			return InApp_6_Name;
		case InApp_7_Key:
			return InApp_7_Name;
		default:
			LogError();
			return string.Empty;
		}
	}
	
		
		public static float getCost(InAppType type){
			switch(type){
			case InAppType.InApp_1:
				return InApp_1_Cost;
			case InAppType.InApp_2:
				return InApp_2_Cost;
			case InAppType.InApp_3:
				return InApp_3_Cost;
			case InAppType.InApp_4:
				return InApp_4_Cost;
			case InAppType.InApp_5:
				return InApp_5_Cost;
			case InAppType.InApp_6:
				return InApp_6_Cost;
			case InAppType.InApp_7:
				return InApp_7_Cost;
			default:
				LogError();
				return 0;
			}
		}
	
	/// <summary>
	/// Returns 0 for an unknown id, so InApp_Bought records a zero-value purchase instead of
	/// failing.
	/// </summary>
	public static float getCost(string product_id){
		switch(product_id){
		case InApp_1_Key:
			return InApp_1_Cost;
		case InApp_2_Key:
			return InApp_2_Cost;
		case InApp_3_Key:
			return InApp_3_Cost;
		case InApp_4_Key:
			return InApp_4_Cost;
		case InApp_5_Key:
			return InApp_5_Cost;
		case InApp_6_Key:
			return InApp_6_Cost;
		case InApp_7_Key:
			return InApp_7_Cost;
		default:
			LogError();
			return 0;
		}
	}
		
		
		/// <summary>
		/// Gets the gems from the inApp type
		/// </summary>
		/// <returns>The gems.</returns>
		/// <param name="type">Type.</param>
		public static int getGems(InAppType type){
			switch(type){
			case InAppType.InApp_1:
				return InApp_1_Gems;
			case InAppType.InApp_2:
				return InApp_2_Gems;
			case InAppType.InApp_3:
				return InApp_3_Gems;
			case InAppType.InApp_4:
				return InApp_4_Gems;
			case InAppType.InApp_5:
				return InApp_5_Gems;
			case InAppType.InApp_6:
				return InApp_6_Gems;
			case InAppType.InApp_7:
				return InApp_7_Gems;
			default:
				LogError();
				return 0;
			}
		}

		/// <summary>
		/// Gets the gold from inapp type
		/// </summary>
		/// <returns>The gold.</returns>
		/// <param name="type">Type.</param>
		public static int getGold(InAppType type){
			switch(type){
			case InAppType.InApp_1:
				return InApp_1_Gold;
			case InAppType.InApp_2:
				return InApp_2_Gold;
			case InAppType.InApp_3:
				return InApp_3_Gold;
			case InAppType.InApp_4:
				return InApp_4_Gold;
			case InAppType.InApp_5:
				return InApp_5_Gold;
			case InAppType.InApp_6:
				return InApp_6_Gold;
			case InAppType.InApp_7:
				return InApp_7_Gold;
			default:
				LogError();
				return 0;
			}
		}

	
	
		/// <summary>
		/// For InApp_6_Key this returns 1000; an unknown id gives 0, so no gems are granted.
		/// </summary>
		public static int getGems(string product_id){
			switch(product_id){
			case InApp_1_Key:
				return InApp_1_Gems;
			case InApp_2_Key:
				return InApp_2_Gems;
			case InApp_3_Key:
				return InApp_3_Gems;
			case InApp_4_Key:
				return InApp_4_Gems;
			case InApp_5_Key:
				return InApp_5_Gems;
			case InApp_6_Key:
				return InApp_6_Gems;
			case InApp_7_Key:
				return InApp_7_Gems;
			default:
				LogError();
				return 0;
			}
		}
	
		public static int getGold(string product_id){
			switch(product_id){
			case InApp_1_Key:
				return InApp_1_Gold;
			case InApp_2_Key:
				return InApp_2_Gold;
			case InApp_3_Key:
				return InApp_3_Gold;
			case InApp_4_Key:
				return InApp_4_Gold;
			case InApp_5_Key:
				return InApp_5_Gold;
			case InApp_6_Key:
				return InApp_6_Gold;
			case InApp_7_Key:
				return InApp_7_Gold;
			default:
				LogError();
				return 0;
			}
		}

		/// <summary>
		/// Shared by every default branch; the message names InAppType even when a string id failed
		/// to match.
		/// </summary>
		private static void LogError(){
			Debug.LogError("InAppValues, InAppType doesn't exist");
		}
	}
