/*
 * Each test drives the map scene through Engine and checks what its scripts leave behind: scene
 * objects, printed lines, the loaded scene and PlayerPrefs. A test opens the map with saved key
 * and value pairs, then taps, holds, presses back or waits, where each second is 60 frames. Then
 * it asserts positions, sprites and stored keys, and most tests end with Play.NoErrors.
 */
using System;
using UnityEngine;
using Xunit;

public class MapTests
{
	// Job 4
	[Fact]
	public void MapOpensWithCharacterProgressIconsPageBonusAndBurst()
	{
		Play.Open("map", Play.Slot1("1_Stage1", 3, "1_Stage2", 3, "1_Stage3", 3, "1_Stage4", 3, "1_Stage5", 3, "1_Stage6", 1,
			"currentDan", 2, "openNewStage", 6, "1_ownNewCard", 1, "1_correct", 150, "1_wrong", 50, "1_dailybonusFlag", 1));
		Assert.Equal("CharaPos", Engine.Lookup("Kmaru(Clone)").transform.parent.gameObject.name);
		Assert.Equal("bossSprite1", Play.Sprite("m_boss_s_1"));
		Assert.NotNull(Engine.Lookup("iconAni_1clear"));
		Assert.Null(Engine.Lookup("iconAni_2clear"));
		Assert.Equal(-0.51f, Play.Local("cNew").x);
		Assert.Equal(-0.19f, Play.Local("genteiCard").x);
		Assert.Equal(0, GameObject.Find("DanStage").transform.position.x);
		Assert.Equal("numSprite2", Play.Sprite("danT"));
		Assert.NotNull(GameObject.Find("fuin"));
		Engine.Wait(1);
		Assert.Equal(0, Play.Local("DBanimation").x);
		Assert.True(Play.Script<mapScript>("ScriptMap").GetOpenDailyBonus());
		// openNewStage, saved as 6 before opening, is expected to be back at 0 after one second on
		// the map.
		Assert.Equal(0, PlayerPrefs.GetInt("openNewStage"));
		Play.NoErrors();
	}

	[Fact]
	public void EndlessChestOpensOnlyWhenAll36StagesStandAt3()
	{
		object[] stages = new object[72];
		// Keys and values alternate in one flat array: i = 0 fills stages[0] = "1_Stage1" and
		// stages[1] = 3, and i = 35 fills stages[70] = "1_Stage36" and stages[71] = 2, so the last
		// of the 36 stages stands below 3.
		for (int i = 0; i < 36; i++) { stages[2 * i] = "1_Stage" + (i + 1); stages[2 * i + 1] = i == 35 ? 2 : 3; }
		Play.Open("map", Play.Slot1(stages));
		Assert.False(mapScript.mugenIcon);
		Play.TapAndWait("mugenIcon", 2);
		Play.Scene("map");
		Assert.True(Play.Printed("[se] map_notyet"));

		// stages[71] is the value of 1_Stage36, so raising it to 3 is the only change between the
		// two openings.
		stages[71] = 3;
		Play.Open("map", Play.Slot1(stages));
		Assert.True(mapScript.mugenIcon);
		Assert.Null(GameObject.Find("fuin"));
		Assert.Equal(1, Play.Local("mugen_chest").x);
		Play.TapAndWait("mugenIcon", 2);
		Play.Scene("shugyou");
		Assert.Equal(99, PlayerPrefs.GetInt("selectStage"));
		Play.NoErrors();
	}

	// Job 5
	[Fact]
	public void TablePageOpensWithLocksAndCloses()
	{
		Play.Open("map", Play.Slot1("1_Stage21", 1, "1_Stage22", 1));
		Play.TapAndWait("iconAni_6", 1.5f);
		Assert.Equal(0, GameObject.Find("DanStage").transform.position.x);
		Assert.Equal("numSprite6", Play.Sprite("danT"));
		Assert.Equal(-1000, Play.Local("m2_s").x);
		Assert.Equal(0, Play.Local("m3_s").x);
		Assert.Equal(0, Play.Local("m_lock_2").x);
		Engine.Back();
		Engine.Wait(1);
		Assert.Equal(100, GameObject.Find("DanStage").transform.position.x);
		Play.Scene("map");
		Play.NoErrors();
	}

	[Theory]
	[InlineData(6, 1, 1000)]
	[InlineData(3, 0, 1000)]
	[InlineData(4, 0, 0)]
	public void LocksStandOnTablesAbove3UntilBought(int table, int bought, int lockX)
	{
		Play.Open("map", Play.Slot1("1_purchase", bought));
		Play.TapAndWait("iconAni_" + table, 1.5f);
		// Across the three rows, only table 4 without a purchase expects m_lock_4 at local x 0. A
		// purchase, or a table of 3 or below, expects it at 1000.
		Assert.Equal(lockX, Play.Local("m_lock_4").x);
		Play.NoErrors();
	}

	// Job 6
	[Fact]
	public void StageButtonStartsAnOpenStageAndRefusesALockedOne()
	{
		Play.Open("map", Play.Slot1());
		Play.TapAndWait("iconAni_3", 1.5f);
		Play.TapAndWait("dan_stageBut2", 1);
		Play.Scene("map");
		Assert.True(Play.Printed("[se] map_notyet"));
		// A finger held on the button taps it once.
		Engine.Hold("dan_stageBut2", 0.5f);
		Engine.Wait(1);
		// The 0.5 s hold must count as a single press, so the total is two map_notyet lines: one
		// from the earlier tap and one from the hold.
		Assert.Equal(2, Play.Count("[se] map_notyet"));
		Play.TapAndWait("dan_stageBut1", 2);
		Play.Scene("shugyou");
		// The first button of table 3 is expected to start stage 9, which with four stages a table
		// is (3 − 1) × 4 + 1.
		Assert.Equal(9, PlayerPrefs.GetInt("selectStage"));
		Assert.Equal(3, PlayerPrefs.GetInt("currentDan"));
		Play.NoErrors();
	}

	[Fact]
	public void FirstStageOfEveryTableIsAlwaysOpen()
	{
		Play.Open("map", Play.Slot1("1_Stage7", 1));
		tTarget_map map = Play.Script<tTarget_map>("tTarget_map");
		// Stages 1, 5, 9 and so on up to 33 give stage % 4 == 1. Apart from these, only stage 7,
		// the one stage given a saved value here, is expected to be accessible.
		for (int stage = 1; stage < 37; stage++)
			Assert.Equal(stage % 4 == 1 || stage == 7, map.checkAccessible(stage) > 0);
		Play.NoErrors();
	}

	// Job 8
	[Theory]
	[InlineData("but_collection", "collection")]
	[InlineData("but_status", "status")]
	[InlineData("tableAni", "table")]
	[InlineData("return", "title")]
	public void MapButtonsOpenTheOtherScreens(string button, string scene)
	{
		Play.Open("map", Play.Slot1("currentDan", 4));
		Play.TapAndWait(button, 1);
		Play.Scene(scene);
		// Every button in the rows is expected to reset currentDan from 4 to 0 as it leaves the
		// map.
		Assert.Equal(0, PlayerPrefs.GetInt("currentDan"));
		Play.NoErrors();
	}

	[Fact]
	public void DailyBonusClaimClearsFlagStoresDateAndOpensTreasure()
	{
		Play.Open("map", Play.Slot1("1_dailybonusFlag", 1, "1_lastAccessDay", "0"));
		Engine.Wait(1);
		Engine.Back();
		Engine.Wait(1);
		Play.Scene("treasure");
		Assert.Equal(0, PlayerPrefs.GetInt("1_dailybonusFlag"));
		// The stored day is the day of the month alone, kept as a string, so it is compared with
		// DateTime.Now.Day as text.
		Assert.Equal(DateTime.Now.Day.ToString(), PlayerPrefs.GetString("1_lastAccessDay"));
		Assert.Equal(0, PlayerPrefs.GetInt("bossCard"));
		Play.NoErrors();
	}

	[Fact]
	public void DailyBonusIsDueOnALaterDayAfterSevenAndKeptUntilClaimed()
	{
		Play.Open("map", Play.Slot1());
		chain_point db = Play.Script<chain_point>("Script_DB");
		Assert.False(db.dailyBonus("1"));
		PlayerPrefs.SetString("1_lastAccessDay", "0");
		// The bonus is expected only when Hour > 7, that is from 08:00 local time. At 07:30 Hour
		// is 7, so the call must give false and leave the flag at 0, and the expected result
		// depends on when the test runs.
		bool due = DateTime.Now.Hour > 7;
		Assert.Equal(due, db.dailyBonus("1"));
		Assert.Equal(due ? 1 : 0, PlayerPrefs.GetInt("1_dailybonusFlag"));
		// With the flag already set and today's day stored, the call must still give true, so an
		// unclaimed bonus is not lost on a second check the same day.
		PlayerPrefs.SetInt("1_dailybonusFlag", 1);
		PlayerPrefs.SetString("1_lastAccessDay", DateTime.Now.Day.ToString());
		Assert.True(db.dailyBonus("1"));
	}

	[Fact]
	public void DailyBonusFirstAccessStoresToday()
	{
		// Slot 3 is opened with its keys passed directly instead of through Play.Slot1. A
		// genderUser of 2 is expected to place Kzha rather than Kmaru under CharaPos.
		Play.Open("map", "selectKiroku", 3, "3_genderUser", 2);
		Assert.Equal(1, PlayerPrefs.GetInt("3_firstTimeAccess"));
		Assert.Equal(DateTime.Now.Day.ToString(), PlayerPrefs.GetString("3_lastAccessDay"));
		Assert.Equal(DateTime.Now.Month.ToString(), PlayerPrefs.GetString("3_lastAccessMonth"));
		Assert.Equal("CharaPos", Engine.Lookup("Kzha(Clone)").transform.parent.gameObject.name);
		Play.NoErrors();
	}
}
