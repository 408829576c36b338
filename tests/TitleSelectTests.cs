/*
 * Exercises the title and select screens. It covers what the title draws for each save slot, where
 * each slot button leads, and how select stores a gender and moves the old purchased flag into the
 * chosen slot. Prefs are set through Play.Fresh or Play.Open before the scene loads. The tests
 * then assert on found objects, sprites, prefs and logged lines.
 */
using System;
using UnityEngine;
using Xunit;

public class TitleSelectTests
{
	// Job 1
	[Fact]
	public void TitleShowsSlotsBonusAlertTitleArtAndOldPurchase()
	{
		// Slot 1 is a boy with today's bonus claimed, slot 2 is a girl with 2_dailybonusFlag set,
		// and slot 3 is empty; purchased has no slot prefix.
		Play.Fresh("1_genderUser", 1, "1_firstTimeAccess", 1, "1_lastAccessDay", DateTime.Now.Day.ToString(),
			"1_lastAccessMonth", DateTime.Now.Month.ToString(), "2_genderUser", 2, "2_dailybonusFlag", 1, "purchased", 1);
		Engine.Load("title");
		// All three alerts are pushed to z 5 before the first frame, so a z of 0 afterwards marks
		// the one the title moved, which is slot 2's.
		for (int i = 1; i < 4; i++) GameObject.Find("DB_alert" + i).transform.localPosition = new Vector3(0, 0, 5);
		Engine.Frame();

		Assert.Null(GameObject.Find("Title_kiroku_full_3"));
		Assert.NotNull(GameObject.Find("but_start_3"));
		Assert.Null(GameObject.Find("Title_kiroku_empty_1"));
		Assert.NotNull(GameObject.Find("icon_kazumaru_1"));
		Assert.Null(GameObject.Find("icon_kazuha_1"));
		Assert.Null(GameObject.Find("icon_kazumaru_2"));
		Assert.NotNull(GameObject.Find("icon_kazuha_2"));
		Assert.Equal(5, Play.Local("DB_alert1").z);
		Assert.Equal(0, Play.Local("DB_alert2").z);
		Assert.Equal(5, Play.Local("DB_alert3").z);
		// The title sprite's name ends with the system language id.
		Assert.Equal("TitleSpr" + CaldarexAndroidPlugin.GetSystemLanguageID(), Play.Sprite("Title"));
		Assert.Equal("Times tables training", Play.Text("SubTitle"));
		Assert.Equal(-2.92f, Play.Local("alreadyP").x);
		Play.NoErrors();
	}

	// Job 2
	[Theory]
	[InlineData("but_3", 3, "select", true)]
	[InlineData("but_2", 2, "map", true)]
	[InlineData("but_2", 2, "map", false)]
	public void SlotButtonStoresSlotAndOpensSelectOrMap(string button, int slot, string scene, bool multiTouch)
	{
		// Only slot 2 has a gender. The empty slot 3 leads to select and slot 2 leads to map, and
		// the map case runs with multi-touch both on and off.
		Play.Fresh("2_genderUser", 2);
		Input.multiTouchEnabled = multiTouch;
		Engine.Load("title");
		Engine.Frame();
		Play.TapAndWait(button, 2);
		Play.Scene(scene);
		Assert.Equal(slot, PlayerPrefs.GetInt("selectKiroku"));
		Assert.True(Play.Printed("[se] title_start"));
		Play.NoErrors();
	}

	[Fact]
	public void TitleStoreLinkOpensAndBackQuits()
	{
		Play.Open("title");
		Play.TapAndWait("free_link", 1);
		Assert.True(Play.Printed("[url] market://details?id=com.solvotor.kukug"));
		Engine.Back();
		// Back on the title sets the engine's quit request.
		Assert.True(Engine.QuitRequested);
		Play.NoErrors();
	}

	// Job 3
	[Fact]
	public void SelectPicksSwitchesSavesGenderAndMovesOldPurchase()
	{
		// Slot 1 is chosen while the unprefixed purchased flag is set; choosing a character moves
		// it to 1_purchase and resets purchased to 0.
		Play.Open("select", "selectKiroku", 1, "purchased", 1);
		Assert.Equal("Kazumaru", Play.Text("CharaName_boy"));
		Assert.Equal("Kazuha", Play.Text("CharaName_girl"));
		Play.TapAndWait("sBoy", 0.5f);
		Play.TapAndWait("sBoy", 0.5f);
		Play.TapAndWait("sGirl", 0.5f);
		// Three taps, sBoy twice and then sGirl, log only two com_click sounds.
		Assert.Equal(2, Play.Count("[se] com_click"));
		Play.TapAndWait("but_chosen1", 1);
		Play.Scene("map");
		Assert.Equal(2, PlayerPrefs.GetInt("1_genderUser"));
		Assert.True(Play.Printed("[flurry] KirokuUsed1"));
		Assert.Equal(1, PlayerPrefs.GetInt("1_purchase"));
		Assert.Equal(0, PlayerPrefs.GetInt("purchased"));
		Play.NoErrors();
	}

	[Fact]
	public void SelectBackReturnsToTitleWithoutSaving()
	{
		Play.Open("select", "selectKiroku", 2);
		Engine.Back();
		Engine.Wait(1);
		Play.Scene("title");
		// Back from select returns to the title and leaves 2_genderUser unset, which reads as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("2_genderUser"));
		Play.NoErrors();
	}
}
