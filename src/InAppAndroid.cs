/*
 * Wraps a singleton Android billing manager in static calls. init registers seven product keys and
 * four event handlers once, then asks the store to load on every call until product retrieval has
 * succeeded. A successful purchase event sends a consume request. A successful consume rewards the
 * player through InAppController.InApp_Bought and then consumes the first leftover purchase in
 * inventory, so leftovers are handled one per consume round trip. isInited turns true only when
 * billing setup succeeded and product details were then retrieved successfully.
 */
using UnityEngine;

using UnionAssets.FLE;

public class InAppAndroid : MonoBehaviour {
	
	public const string ANDROID_TEST_PURCHASED = "android.test.purchased";
	public const string ANDROID_TEST_CANCELED = "android.test.canceled";
	public const string ANDROID_TEST_REFUNDED = "android.test.refunded";
	public const string ANDROID_TEST_ITEM_UNAVALIABLE = "android.test.item_unavailable";

	public const string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
	

	/// <summary>
	/// Set before registering and never reset, so repeated init calls cannot add products or event
	/// handlers twice.
	/// </summary>
	private static bool productsAdded = false;
	private static bool billingConnected = false;

	/// <summary>
	/// Written only by OnRetrieveProductsFinished; while it is false, each init call asks the store
	/// to load again.
	/// </summary>
	private static bool _isInited = false;
	
	public static void init(){
		 
		if(!productsAdded){
			productsAdded = true;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(InAppValues.InApp_1_Key);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(InAppValues.InApp_2_Key);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(InAppValues.InApp_3_Key);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(InAppValues.InApp_4_Key);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(InAppValues.InApp_5_Key);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(InAppValues.InApp_6_Key);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(InAppValues.InApp_7_Key);

			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinished);
		}

		if(!_isInited){
			SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(base64EncodedPublicKey);
		}
		
		
		
	}
	
	public static void purchase(string SKU){
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}
	
	public static void consume(string SKU){
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}

	public static bool isInited{
		get{
			return _isInited;
		}
	}

	/**
	 * Called on purchase complete. Sending consume request
	 */
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase){
		consume(purchase.SKU);
	}

	/**
	 * Called on consume complete.
	 * Rewards the player and consumes remaining inventory.
	 */
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase){
		InAppController.InApp_Bought(purchase.SKU);
		consumeInventory();
	}
	
	/**
	 * Called on purchase complete.
	 */
	private static void OnProductPurchased(CEvent e) {
		BillingResult result = e.data as BillingResult;

		// A failed or cancelled purchase only shows feedback that no money was taken; no consume
		// request is sent and no reward is given.
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		} else {
			InfoFeedback.Instance.showFeedback(Localization.Get("no money was taken from your account"), 0, 0);
		}
		
	}
	
	/**
	 * Called on consume request complete.
	 */
	private static void OnProductConsumed(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		} else {
		}

	}
	
	/**
	 * Called on InAppPurchase setup compleate.
	 * retrieveProducDetails() should be called 
	 * to retrive info about items for sale from your game store acount.
	 */
	private static void OnBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			// OnRetrieveProductsFinished also checks billingConnected, so after a failed setup the
			// store stays not ready even if a later retrieval reports success.
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			billingConnected = true;
		} else {
			billingConnected = false;
		}
		 
	}

	private static void OnRetrieveProductsFinished(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess && billingConnected) {
			_isInited = true;
		} else {
			_isInited = false;
		}
		
	}


	/// <summary>
	/// Consumes only the first recorded purchase; each successful consume calls this again through
	/// OnProcessingConsumeProduct, rewarding and consuming the next leftover purchase in turn.
	/// </summary>
	public static void consumeInventory(){
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases.Count > 0){
			consume(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases[0].SKU);
		}
	}


}
