/*
 * Exercises the store against the simulated Android billing singleton: opening a store, refused
 * and paid purchases, the internet check that calls back into a receiver, the pack panel and
 * popup, the inapp value tables, and a scene that copies stored strings into labels. Receiver
 * collects the message names the game sends to a GameObject so a test can check their order. Most
 * tests build their objects by hand and advance time with run, so that Start and the timed
 * callbacks fire.
 */
using System.Collections.Generic;
using System.Linq;
using UnionAssets.FLE;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;
using static TestSetup;

/// <summary>
/// Records the methods the game sends it.
/// </summary>
public class Receiver : MonoBehaviour
{
	/// <summary>
	/// Kept in arrival order; the internet check test compares the whole list.
	/// </summary>
	public List<string> calls = new List<string>();

	/// <summary>
	/// These private methods have no callers here; they are reached by the names passed to
	/// checkInternetConnectionWithInit.
	/// </summary>
	void online() { calls.Add("online"); }
	void offline() { calls.Add("offline"); }
	void closed() { calls.Add("closed"); }
	void collected(GameObject key) { calls.Add("collected " + key.name); }
}

public class InAppTests
{
	/// <summary>
	/// Shared billing singleton; tests add inventory to it and set answerPaid to choose how the
	/// next purchase is answered.
	/// </summary>
	static AndroidInAppPurchaseManager billing { get { return SA_Singleton<AndroidInAppPurchaseManager>.instance; } }

	InAppController openStore()
	{
		GameObject store = new GameObject("Store");
		InAppController controller = store.AddComponent<InAppController>();
		controller.Gems = new GameObject("Gems").AddComponent<UILabel>();
		controller.Gold = new GameObject("Gold").AddComponent<UILabel>();
		// Start sets billing up; its answers come on the next frames
		run(0.1f);
		return controller;
	}

	[Fact]
	public void refusedPurchaseShowsNoMoneyTakenAndGivesNothing()
	{
		reset();
		InAppController store = openStore();
		Assert.True(InAppAndroid.isInited);

		// Without answerPaid the purchase is refused: nothing is credited, and the loading bar
		// hides again after about seven seconds.
		store.InApp_1();

		Assert.Equal("No money was taken from your account.", InfoFeedback.Instance.label.text);
		Assert.True(InfoFeedback.Instance.loadingBarShown);
		Assert.Equal(0, PrefsKeysMain.getGold());
		Assert.Equal(0, PrefsKeysMain.getInapsBought());
		run(7.1f);
		Assert.False(InfoFeedback.Instance.loadingBarShown);
	}

	[Fact]
	public void paidPurchaseIsConsumedAndRewardedWithTheLeftOverOne()
	{
		reset();
		AnalyticsController.enableSocialReporting(true);
		GameplayResources resources = new GameObject("Resources").AddComponent<GameplayResources>();
		InAppController store = openStore();
		// A leftover InApp_2 purchase in the inventory is consumed and rewarded along with the new
		// InApp_6, which is why two inapps are counted and two purchase events sent.
		billing.inventory.purchases.Add(new GooglePurchaseTemplate { SKU = InAppValues.InApp_2_Key });
		billing.answerPaid = true;

		store.InApp_6();

		Assert.Empty(billing.inventory.purchases);
		Assert.Equal(50000, PrefsKeysMain.getGold());
		Assert.Equal(1075, PrefsKeysMain.getGems());
		Assert.Equal(50000, PrefsKeysMain.getTotalGoldBought());
		Assert.Equal(1075, PrefsKeysMain.getTotalGemsBought());
		Assert.Equal(50000, resources.gold);
		Assert.Equal(1075, resources.gems);
		Assert.Equal(2, PrefsKeysMain.getInapsBought());
		// The last value and the +75 gems message come from InApp_2, so it is rewarded after
		// InApp_6, which adds 1000 gems, 50000 gold and 49.99: 75 + 1000 = 1075 gems and 4.99 +
		// 49.99 = 54.98.
		Assert.Equal(4.99f, PrefsKeysMain.getLastInappValue());
		Assert.Equal(54.98f, PrefsKeysMain.getInapsValue(), 3);
		Assert.False(PrefsKeysMain.getPurchaseMadeSinceLastInapp(true));
		// A purchase turns ads off in prefs.
		Assert.Equal(0, PlayerPrefs.GetInt("adsEnabled", 1));
		Assert.Equal("Purchase success!\n+75 gems", InfoFeedback.Instance.label.text);
		// The first-inapp hit is sent once, for InApp_6, although two purchases are rewarded.
		Assert.Single(GoogleAnalyticsV3.GoogleAnalytics.hits, h => h[0] == "FirstInappv1000" && h[2] == "gemsOwned");
		Assert.True(hit("FirstInappv1000", InAppValues.InApp_6_Key, "gemsOwned"));
		Assert.True(hit("inAppPurchase", "", InAppValues.InApp_6_Key));
		Assert.Equal(2, UnityAnalytics.events.Count(e => e.Key == "InappPurchase"));

		// the labels follow the prefs, in thousands past 9999
		run(1.1f);
		Assert.Equal("50 k", store.Gold.text);
		Assert.Equal("1075", store.Gems.text);
		// The labels refresh on a timer, so a short run is needed after changing prefs; 50000
		// shows as 50 k while 9999 stays in full.
		PrefsKeysMain.setGems(9999);
		run(0.4f);
		Assert.Equal("9999", store.Gems.text);
	}

	[Fact]
	public void internetCheckSendsOnOrOffAfterTheLoadingTimeAndCloseReachesTheReceiver()
	{
		reset();
		openStore();
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();

		// The answer waits for the loading time of 2 seconds: nothing at 1.9, online by 2.1.
		InAppController.checkInternetConnectionWithInit(receiver.gameObject, "online", "offline", 2, "closed");
		run(1.9f);
		Assert.Empty(receiver.calls);
		run(0.2f);
		Assert.Equal(new[] { "online" }, receiver.calls);

		Application.internetReachability = NetworkReachability.NotReachable;
		InAppController.checkInternetConnectionWithInit(receiver.gameObject, "online", "offline", 1, "closed");
		run(1.1f);
		Assert.Equal(new[] { "online", "offline" }, receiver.calls);

		// The failure message names the pack; closing it sends the close method from the last
		// check to the receiver, and a second close sends nothing more.
		InAppController.InAppIOS_Failed(InAppValues.InApp_3_Key);
		Assert.Equal("Failed to purchase: Bowl of gold", InfoFeedback.Instance.label.text);
		InfoFeedback.Instance.closeFeedback();
		Assert.Equal(new[] { "online", "offline", "closed" }, receiver.calls);
		InfoFeedback.Instance.closeFeedback();
		Assert.Equal(3, receiver.calls.Count);
	}

	[Fact]
	public void packPanelShowsThePackAndHidesTheEmptyContainer()
	{
		reset();
		// The panel stays inactive while its fields are set, so it fills its labels only once they
		// are all in place.
		InAppGUISerialized gui = new InAppGUISerialized();
		gui.GemContainer = container("GemContainer");
		gui.GoldContainer = container("GoldContainer");
		gui.Title = new GameObject("Title").AddComponent<UILabel>();
		gui.Cost = new GameObject("Cost").AddComponent<UILabel>();
		GameObject panel = new GameObject("Panel");
		panel.SetActive(false);
		InAppData data = panel.AddComponent<InAppData>();
		data.Type = InAppValues.InAppType.InApp_2;
		data.InAppGUI = gui;
		panel.SetActive(true);
		Engine.tick(Program.FRAME_TIME);

		Assert.Equal("Small box of gems", gui.Title.text);
		Assert.Equal("4.99$", gui.Cost.text);
		Assert.Equal("75", gui.Gems.text);
		Assert.False(gui.GoldContainer.gameObject.activeSelf);
		Assert.Equal(string.Empty, gui.Gold.text);
		// InApp_2 gives no gold, so the gold container is hidden and its label emptied, while the
		// gem container moves from -40 to 10 on x.
		Assert.Equal(10f, gui.GemContainer.localPosition.x);

		InAppGUIController popup = new GameObject("Popup").AddComponent<InAppGUIController>();
		popup.showPopup(false);
		Assert.False(popup.gameObject.activeSelf);
		popup.showPopup(true);
		Assert.True(popup.gameObject.activeSelf);
		// showPopup(true) and forceShowPopup(false) are both seen to change the popup's active
		// state.
		popup.forceShowPopup(false);
		Assert.False(popup.gameObject.activeSelf);
	}

	static Transform container(string name)
	{
		GameObject go = new GameObject(name);
		go.transform.localPosition = new Vector3(-40, 5, 0);
		// Each container gets a child UILabel, which the panel writes its count into.
		new GameObject(name + "Label").AddComponent<UILabel>().transform.parent = go.transform;
		return go.transform;
	}

	[Fact]
	public void exampleSceneShowsTheStoredInappsEverySecond()
	{
		reset();
		GameObject go = new GameObject("Example");
		ExampleScene scene = go.AddComponent<ExampleScene>();
		scene.label1 = label(); scene.label2 = label(); scene.label3 = label(); scene.label4 = label();
		scene.label5 = label(); scene.label6 = label(); scene.label7 = label();
		// INAPP1 and INAPP7 go to label1 and label7; the scene refreshes once a second, so the
		// labels are empty at 0.9 and filled by 1.1.
		PlayerPrefs.SetString("INAPP1", "owned");
		PlayerPrefs.SetString("INAPP7", "pending");

		run(0.9f);
		Assert.Equal(string.Empty, scene.label1.text);
		run(0.2f);
		Assert.Equal("owned", scene.label1.text);
		Assert.Equal("pending", scene.label7.text);

		PlayerPrefs.SetString("INAPP1", "consumed");
		run(1);
		Assert.Equal("consumed", scene.label1.text);
	}

	static UILabel label()
	{
		return new GameObject("Label").AddComponent<UILabel>();
	}

	[Fact]
	public void inAppValuesAgreeByTypeAndKeyAndAnUnknownKeyGivesNothing()
	{
		var keys = new[] { InAppValues.InApp_1_Key, InAppValues.InApp_2_Key, InAppValues.InApp_3_Key, InAppValues.InApp_4_Key,
			InAppValues.InApp_5_Key, InAppValues.InApp_6_Key, InAppValues.InApp_7_Key };
		// The types are walked by index, so InAppType values 0 to 6 must follow the order of the
		// keys.
		for (int i = 0; i < keys.Length; i++)
		{
			InAppValues.InAppType type = (InAppValues.InAppType)i;
			Assert.Equal(keys[i], InAppValues.getKey(type));
			Assert.Equal(InAppValues.getName(type), InAppValues.getName(keys[i]));
			Assert.Equal(InAppValues.getCost(type), InAppValues.getCost(keys[i]));
			Assert.Equal(InAppValues.getGems(type), InAppValues.getGems(keys[i]));
			Assert.Equal(InAppValues.getGold(type), InAppValues.getGold(keys[i]));
		}
		Assert.Equal(9.99f, InAppValues.getCost(InAppValues.InAppType.InApp_3));
		Assert.Equal(75000, InAppValues.getGold(InAppValues.InAppType.InApp_3));

		Assert.Equal(string.Empty, InAppValues.getName("unknown"));
		Assert.Equal(0f, InAppValues.getCost("unknown"));
		Assert.Equal(0, InAppValues.getGems("unknown"));
		Assert.Equal(0, InAppValues.getGold("unknown"));
		// 9 is outside the types, so getKey returns empty, like the lookups of an unknown key.
		Assert.Equal(string.Empty, InAppValues.getKey((InAppValues.InAppType)9));
	}
}
