/*
 * Checks the map's paid-stage flow and its store window. Each test opens the map for a slot
 * through Play, then taps a paid stage through AskStore or a link button. It asserts on the
 * window's position, its ErrorMsg text, the printed log lines and the slot's purchase pref. The
 * store's answer is steered before the tap by the reachability setting, the GoogleIAB listener's
 * purchaseFlg and fs_IABUIManager.ownedProducts, which Play.Fresh empties for every run.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	// Taps a paid stage (table 4, stage 2) on the map, which asks the store.
	static void AskStore()
	{
		// The table icon is tapped before its stage 2 button, and each tap gets 1.5 seconds to
		// play out before the caller asserts.
		Play.TapAndWait("iconAni_4", 1.5f);
		Play.TapAndWait("dan_stageBut2", 1.5f);
	}

	// Job 7
	[Fact]
	public void PaidStageAsksStoreAndTheWindowBuysAndCloses()
	{
		Play.Open("map", Play.Slot1());
		AskStore();
		Play.Scene("map");
		// An x of 0 puts the window on screen; after the back key it sits at x 100, out of view.
		Assert.Equal(0, GameObject.Find("Purchase").transform.position.x);
		Assert.Equal("Not bought yet.", Play.Text("ErrorMsg"));
		// With nothing owned and the default billing state, the buy for slot 1's 01_open product
		// is refused, so 1_purchase stays 0.
		Play.TapAndWait("but_buy", 1.5f);
		Assert.True(Play.Printed("[billing] refused com.solvotor.kukuglobal.01_open"));
		Assert.Equal(0, PlayerPrefs.GetInt("1_purchase"));
		Engine.Back();
		Engine.Wait(1);
		Assert.Equal(100, GameObject.Find("Purchase").transform.position.x);
		Play.TapAndWait("link01", 1);
		Assert.True(Play.Printed("[flurry] GooglePlay_plusminus"));
		Assert.True(Play.Printed("[url] market://details?id=YOUR_PLUSMINUS_APP_ID"));
		Play.NoErrors();
	}

	[Theory]
	[InlineData(false, true, false, "No internet connection.", 0)]
	[InlineData(true, false, false, "The store is not available.", 0)]
	[InlineData(true, true, true, "Bought: tables 4 to 9 are open.", 1)]
	public void StoreAnswerShowsItsMessageAndABuyIsRecorded(bool online, bool billing, bool owned, string message, int recorded)
	{
		// Slot 2 is used so that the product asked for ends in 02_open, the one added to
		// ownedProducts below.
		Play.Open("map", Play.Slot1("selectKiroku", 2, "2_genderUser", 1));
		if (!online) Application.internetReachability = NetworkReachability.NotReachable;
		Play.Script<GoogleIABEventListener>("GoogleIAB").purchaseFlg = billing;
		if (owned) fs_IABUIManager.ownedProducts.Add("com.solvotor.kukuglobal.02_open");
		AskStore();
		Assert.Equal(message, Play.Text("ErrorMsg"));
		Assert.Equal(recorded, PlayerPrefs.GetInt("2_purchase"));
		Play.NoErrors();
	}

	[Fact]
	public void ProductNamePerSlot()
	{
		Play.Open("map", Play.Slot1());
		ConnectButton button = Play.Script<ConnectButton>("but_buy");
		for (int slot = 0; slot < 5; slot++)
		{
			PlayerPrefs.SetInt("selectKiroku", slot);
			// Only slots 1 to 3 map to a product, numbered by slot with a leading zero: slot 2
			// gives the 02_open name, while slots 0 and 4 give null.
			Assert.Equal(slot > 0 && slot < 4 ? "com.solvotor.kukuglobal.0" + slot + "_open" : null, button.purName());
		}
	}

	[Fact]
	public void AppStoreLinkNeedsAHoldPastThreeSeconds()
	{
		Play.Open("map", Play.Slot1());
		// A 2.5 second hold, even with a second of waiting after it, opens nothing; the 3.5 second
		// hold opens the link exactly once.
		Engine.Hold("but_appstore", 2.5f);
		Engine.Wait(1);
		Assert.False(Play.Printed("[url] https://itunes.apple.com/app/idYOUR_APP_ID"));
		Engine.Hold("but_appstore", 3.5f);
		Assert.Equal(1, Play.Count("[url] https://itunes.apple.com/app/idYOUR_APP_ID"));
		Play.NoErrors();
	}

	[Fact]
	public void ButtonWithoutConnectionShowsErrorAndReloadsMap()
	{
		Play.Open("map", Play.Slot1());
		// Reachability is cut after the map has loaded, so only the link02 tap sees no connection.
		Application.internetReachability = NetworkReachability.NotReachable;
		Play.TapAndWait("link02", 1);
		// The error object comes to x 0 and no analytics event is logged; after a further wait the
		// map loads again, so "[scene] map" appears twice, once from Open.
		Assert.Equal(0, Play.Local("PObject").x);
		Assert.False(Play.Printed("[flurry] GooglePlay_3Dzukei"));
		Engine.Wait(1.5f);
		Assert.Equal(2, Play.Count("[scene] map"));
		Play.NoErrors();
	}
}
