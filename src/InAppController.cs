/*
 * Drives the shop screen: Start initializes the store and refreshes the gem and gold labels every
 * 0.3 seconds from saved values. Each InApp_N method starts a purchase for one product key and
 * shows a loading bar; the result arrives later through the billing wrapper's events. InApp_Bought
 * is the static reward path reached after a consume succeeds: it updates saved purchase
 * statistics, reports analytics and grants the pack's gold and gems.
 * checkInternetConnectionWithInit runs the connection check only when the store is ready.
 */
using UnityEngine;

public class InAppController : MonoBehaviour {

	
	public UILabel Gems;
	public UILabel Gold;
	
	
	void Start () {
		initStores();
		InvokeRepeating("refreshResources", 1.0f, 0.3f);
		// Called directly so the labels are filled at once instead of waiting one second for the
		// first repeat.
		refreshResources();
	}

	//Init all stores
	public void initStores(){
		InAppAndroid.init();
	}

	private void refreshResources(){
		if(Gems != null){
			int gems = PrefsKeysMain.getGems();
			// Above 9999 the count is shown in whole thousands, truncated by integer division:
			// 12345 becomes "12 k", while 9999 stays "9999".
			if(gems > 9999){
				Gems.text = (gems/1000)+" k";
			}else{
				Gems.text = gems.ToString();
			}
		}
		if(Gold != null){
			int val = PrefsKeysMain.getGold();
			if(val > 9999){
				Gold.text = (val/1000)+" k";
			}else{
				Gold.text = val.ToString();
			}
		}
	}
	
	/// <summary>
	/// The loading bar is shown right after the request, because the purchase outcome comes back
	/// asynchronously through InAppAndroid's handlers.
	/// </summary>
	public void InApp_1(){
		print(InAppValues.InApp_1_Key);
		InAppAndroid.purchase(InAppValues.InApp_1_Key);
		loadingBugProtection();
	}
	public void InApp_2(){
		print(InAppValues.InApp_2_Key);
		InAppAndroid.purchase(InAppValues.InApp_2_Key);
		loadingBugProtection();
	}
	public void InApp_3(){
		print(InAppValues.InApp_3_Key);
		InAppAndroid.purchase(InAppValues.InApp_3_Key);
		loadingBugProtection();
	}
	public void InApp_4(){
		print(InAppValues.InApp_4_Key);
		InAppAndroid.purchase(InAppValues.InApp_4_Key);
		loadingBugProtection();
	}
	public void InApp_5(){
		print(InAppValues.InApp_5_Key);
		InAppAndroid.purchase(InAppValues.InApp_5_Key);
		loadingBugProtection();
	}
	public void InApp_6(){
		print(InAppValues.InApp_6_Key);
		InAppAndroid.purchase(InAppValues.InApp_6_Key);
		loadingBugProtection();
	}
	public void InApp_7(){
		print(InAppValues.InApp_7_Key);
		InAppAndroid.purchase(InAppValues.InApp_7_Key);
		loadingBugProtection();
	}

	/**
	 * Called after successfull purchase of any InApp.
	 * Rewards user depending on what he bought
	 */
	public static void InApp_Bought(string product_id){	
		
		
		// Checked before addInapsBought below, so the first-purchase report fires only while the
		// saved count still reads zero.
		if(PrefsKeysMain.getInapsBought(0) == 0){
			AnalyticsController.reportFirstInapp(product_id);
		}
		// Any purchase turns ads off; the cost is stored both as the last value and added to the
		// running total, and an unknown id gives a cost of 0.
		PrefsKeysMain.setAdsEnabled(false);
		PrefsKeysMain.addInapsBought(1);
		float cost = InAppValues.getCost(product_id);
		PrefsKeysMain.setLastInappValue(cost);
		PrefsKeysMain.addInapsValue(cost);
		
		PrefsKeysMain.setPurchaseMadeSinceLastInapp(false);
		
		PrefsKeysMain.setLastInappGameplayTime(PrefsKeysMain.getTotalTimePlayed());
		
		
		AnalyticsController.reportInapp(product_id, 1, Application.loadedLevelName, cost);
		PrefsKeysMain.setGold(PrefsKeysMain.getGold()+InAppValues.getGold(product_id));
		GeneralStatsCounter.Instance.addTotalGoldBought(InAppValues.getGold(product_id));
		PrefsKeysMain.setGems(PrefsKeysMain.getGems()+InAppValues.getGems(product_id));
		GeneralStatsCounter.Instance.addTotalGemsBought(InAppValues.getGems(product_id));
		InfoFeedback.Instance.showFeedback(Localization.Get("purchase success"), InAppValues.getGold(product_id), InAppValues.getGems(product_id));
		// The saved totals were raised above; when a gameplay resources object exists, its session
		// counters get the same amounts without writing prefs again.
		if(GameplayResources.Instance != null){		
			GameplayResources.Instance.addResourcesWithoutPrefs(InAppValues.getGold(product_id), InAppValues.getGems(product_id));
		}
	}

	public static void checkInternetConnectionWithInit(GameObject receiver,
	                                                   string internetConnectionOnMethod, 
	                                                   string internetConnectionOffMethod,
	                                                   float loadingTime = 1,
	                                                   string closeFeedbackMethod = ""){
		// isInited calls InAppAndroid.init first, so a store that is not ready retries loading
		// while the user sees the error; in both branches the close receiver is set before any
		// feedback shows.
		if(isInited()){
			InfoFeedback.Instance.setReceiverOnFeedbackClose(receiver, closeFeedbackMethod);
			InfoFeedback.Instance.checkInternetConnection(receiver, internetConnectionOnMethod, internetConnectionOffMethod, loadingTime);
		}else{
			InfoFeedback.Instance.setReceiverOnFeedbackClose(receiver, closeFeedbackMethod);
			InfoFeedback.Instance.showFeedback(Localization.Get("something went wrong"), 0, 0);
		}
	}
	
	public static void InAppIOS_Failed(string product_id) {
		InfoFeedback.Instance.showFeedback(Localization.Get("failed to purchase")+ InAppValues.getName(product_id), 0, 0);
	}

	private static bool isInited(){		
		InAppAndroid.init();
		return InAppAndroid.isInited;
	}
	
	private void loadingBugProtection(){
		InfoFeedback.Instance.showLoadingBar(7);
	}
}
