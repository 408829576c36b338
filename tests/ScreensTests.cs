/*
 * Exercises the treasure, collection, status and table screens, plus parts that are shared between
 * screens. Most tests start a fresh run through Play.Open with slot 1 prefs, then assert on sprite
 * names, local positions, PlayerPrefs and logged lines. The last test loads the table scene
 * without slot prefs. It also builds bare GameObjects and adds components through Engine.Add, so
 * that pose switching, sorting order, following and sound can each be checked on their own.
 */
using UnityEngine;
using Xunit;

public class ScreensTests
{
	// Job 10
	[Fact]
	public void ChestOpensGivenCardSavesItAsNewAndReturnsToMap()
	{
		// With bossCard set to 601, the closed chest shows the rare sprite.
		Play.Open("treasure", Play.Slot1("bossCard", 601));
		Assert.Equal("treasureRareSprite", Play.Sprite("chest_closed"));
		// The 4 second wait covers the opening. Afterwards card 601 is stored as 1, 1_ownNewCard
		// is raised and the cNew marker moves to x -2.52.
		Play.TapAndWait("chestAnimation", 4);
		Assert.Equal(1, PlayerPrefs.GetInt("1_card601"));
		Assert.Equal(1, PlayerPrefs.GetInt("1_ownNewCard"));
		Assert.Equal(-2.52f, Play.Local("cNew").x);
		Assert.Equal("CardAnimation", Engine.Lookup("card601(Clone)").transform.parent.gameObject.name);
		Engine.Wait(1);
		Engine.Back();
		Engine.Wait(1);
		Play.Scene("map");
		Play.NoErrors();
	}

	[Fact]
	public void CardAlreadyHeldIsNotNewAgain()
	{
		// A card already stored as 2 keeps its 2, and the new flag and the cNew marker stay at 0.
		Play.Open("treasure", Play.Slot1("bossCard", 702, "1_card702", 2));
		Play.TapAndWait("chestAnimation", 4);
		Assert.Equal(2, PlayerPrefs.GetInt("1_card702"));
		Assert.Equal(0, PlayerPrefs.GetInt("1_ownNewCard"));
		Assert.Equal(0, Play.Local("cNew").x);
		Play.NoErrors();
	}

	[Fact]
	public void DrawnCardsFallInTheThreeRanges()
	{
		Play.Open("treasure", Play.Slot1());
		card cards = Play.Script<card>("cardScript");
		int normal = 0, rare = 0, super = 0;
		// Every draw must land in one of three id bands. The allowed counts are centred on 1500,
		// 400 and 100 of 2000, about 75, 20 and 5 percent, with room for random spread.
		for (int i = 0; i < 2000; i++)
		{
			int id = cards.pickCard();
			if (id >= 1 && id <= 25) normal++;
			else if (id >= 301 && id <= 309) rare++;
			else if (id >= 501 && id <= 505) super++;
			else Assert.Fail("card " + id);
		}
		Assert.InRange(normal, 1350, 1650);
		Assert.InRange(rare, 300, 500);
		Assert.InRange(super, 50, 150);
	}

	// Job 11
	[Fact]
	public void CollectionLaysOutCardsScrollsAndShowsANewCardOnce()
	{
		// A card value of 1 means held and new, and 2 means held and already seen. So card5 gets a
		// new icon, card301 gets none, and 1_ownNewCard is 1.
		Play.Open("collection", Play.Slot1("1_card5", 1, "1_card301", 2));
		// The layout gives card5 (14,0,0) and card2 (0,-10,0); card2 is not held but still has its
		// place.
		Assert.Equal(new Vector3(14, 0, 0), Play.Local("card5"));
		Assert.Equal(new Vector3(0, -10, 0), Play.Local("card2"));
		Assert.NotNull(Engine.Lookup("newIcon5"));
		Assert.Null(Engine.Lookup("newIcon301"));
		Assert.Equal(1, PlayerPrefs.GetInt("1_ownNewCard"));
		Engine.Drag(-300);
		Engine.Wait(0.5f);
		// A drag of -300 moves the camera right, to a point inside the 0 to 60 scroll range
		// checked in ScrollStaysWithinTheCardRows.
		Assert.InRange(GameObject.Find("Main Camera").transform.position.x, 1f, 60f);
		Play.TapAndWait("card5", 1);
		// Opening a card scales it to 1.6, stores it as 2, removes its icon and clears
		// 1_ownNewCard; but_ok then returns it to (14,0,0).
		Assert.Equal(new Vector3(1.6f, 1.6f, 1), GameObject.Find("card5").transform.localScale);
		Assert.Equal(2, PlayerPrefs.GetInt("1_card5"));
		Assert.Null(Engine.Lookup("newIcon5"));
		Assert.Equal(0, PlayerPrefs.GetInt("1_ownNewCard"));
		Play.TapAndWait("but_ok", 1.5f);
		Assert.Equal(new Vector3(14, 0, 0), Play.Local("card5"));
		// The back key held on an open card puts it back once.
		Play.TapAndWait("card5", 1);
		Engine.Back(0.6f);
		Engine.Wait(1.5f);
		Assert.Equal(2, Play.Count("[se] com_back"));
		Engine.Back();
		Engine.Wait(1);
		Play.Scene("map");
		Play.NoErrors();
	}

	[Fact]
	public void ScrollStaysWithinTheCardRows()
	{
		Play.Open("collection", Play.Slot1());
		// A rightward drag at the start is held at x 0, and thirty large leftward drags stop at x
		// 60.
		Engine.Drag(300);
		Engine.Wait(0.5f);
		Assert.Equal(0, GameObject.Find("Main Camera").transform.position.x);
		for (int i = 0; i < 30; i++) { Engine.Drag(-3000); Engine.Wait(0.5f); }
		Engine.Wait(0.5f);
		Assert.Equal(60, GameObject.Find("Main Camera").transform.position.x);
		Play.NoErrors();
	}

	// Job 12
	[Fact]
	public void StatusShowsCountsBarWeakestTablesAndOpensMilestoneChest()
	{
		// 1234 right and 766 wrong make 2000 in all. Each total shows as four digit sprites padded
		// with zeros, so 766 reads 0, 7, 6, 6.
		Play.Open("status", Play.Slot1("1_correct", 1234, "1_wrong", 766, "1_card701", 1,
			"1_nigateDan3", 3, "1_tokuiDan3", 1, "1_nigateDan5", 1, "1_tokuiDan5", 1,
			"1_nigateDan7", 1, "1_tokuiDan7", 3, "1_nigateDan8", 1, "1_tokuiDan8", 9));
		string[] digits = { "1234", "0766", "2000" };
		for (int d = 0; d < 4; d++)
		{
			Assert.Equal("numSprite" + digits[0][d], Play.Sprite("cNum" + d));
			Assert.Equal("numSprite" + digits[1][d], Play.Sprite("wNum" + d));
			Assert.Equal("numSprite" + digits[2][d], Play.Sprite("tNum" + d));
		}
		// With 2000 answers the bar is at scale 1; the next test's 200 answers give 0.1.
		Assert.Equal(1, GameObject.Find("status_bar").transform.localScale.x);
		// Four tables have nigateDan counts, but only 3, 5 and 7 are shown; table 8, whose
		// tokuiDan is 9, is left out.
		Assert.Equal("numSprite3", Play.Sprite("w1"));
		Assert.Equal("numSprite5", Play.Sprite("w2"));
		Assert.Equal("numSprite7", Play.Sprite("w3"));
		// With this total, stL_100 and stS_300 are gone.
		Assert.Null(GameObject.Find("stL_100"));
		Assert.Null(GameObject.Find("stS_300"));
		// With 1_card701 held, the 100 chest shows open; tapping the 300 bonus goes to the
		// treasure screen with bossCard 702.
		Assert.Equal("treasureOpen", Play.Sprite("c100"));
		Play.TapAndWait("sBonus300", 1);
		Play.Scene("treasure");
		Assert.Equal(702, PlayerPrefs.GetInt("bossCard"));
		Play.NoErrors();
	}

	[Fact]
	public void FewWeakTablesAndLowTotalsKeepTheSmallMarkers()
	{
		// Only two tables have nigateDan, so w1 and w2 show 2 and 4 and wA3 is removed, while the
		// 200-answer total keeps the bar at 0.1.
		Play.Open("status", Play.Slot1("1_correct", 150, "1_wrong", 50, "1_nigateDan4", 1, "1_nigateDan2", 1));
		Assert.Equal("numSprite2", Play.Sprite("w1"));
		Assert.Equal("numSprite4", Play.Sprite("w2"));
		Assert.Null(GameObject.Find("wA3"));
		Assert.NotNull(GameObject.Find("wA2"));
		Assert.Null(GameObject.Find("stS_100"));
		Assert.Null(GameObject.Find("stL_300"));
		Assert.Equal(0.1f, GameObject.Find("status_bar").transform.localScale.x);
		Play.NoErrors();
	}

	// Job 13
	[Fact]
	public void TableShowsOneThenTheTappedTable()
	{
		Play.Open("table", Play.Slot1());
		// Table 1 shows first, so row 9's answer is 9; after t7ani is tapped the table is 7 and
		// the same row shows 63.
		Assert.Equal("answerSprite9", Play.Sprite("adnum9"));
		Play.TapAndWait("t7ani", 0.2f);
		Assert.Equal("numSprite7", Play.Sprite("danNum"));
		Assert.Equal("numSprite7", Play.Sprite("fdnum4"));
		Assert.Equal("answerSprite63", Play.Sprite("adnum9"));
		Play.TapAndWait("return", 1);
		Play.Scene("map");
		Play.NoErrors();
	}

	// Job 14: the parts no screen shows on its own
	[Fact]
	public void SharedPartsFadePoseSortAndFollow()
	{
		Play.Open("table");
		Engine.Wait(0.5f);
		// Half a second in, the fade plane has moved to x 1000 with alpha 0, compared to 3 decimal
		// places.
		Assert.Equal(1000, Play.Local("PlaneBlack").x);
		Assert.Equal(0, GameObject.Find("PlaneBlack").GetComponent<Renderer>().material.color.a, 3);

		// changePose is a coroutine, so it runs on the scene's tTarget_table component and gets a
		// second; the attack pose turns cCorrect on and cDefault off.
		GameObject kazu = (GameObject)Object.Instantiate(Resources.Load("character/KzhaMulti"));
		StartCoroutineOn(kazu.GetComponent<chara_script>().changePose("attack"));
		Engine.Wait(1);
		Assert.True(Engine.Lookup("cCorrect").active);
		Assert.False(Engine.Lookup("cDefault").active);

		GameObject idle = new GameObject("idle"), slash = new GameObject("slash1");
		// The slash pose hides idle and shows slash within the same call, with no frame needed.
		Engine.Add<character>(new GameObject("chara"), c => { c.idle = idle; c.slash = slash; }).changePose("slash");
		Assert.False(idle.active);
		Assert.True(slash.active);

		GameObject particles = new GameObject("particles");
		Engine.Add<particleLayer>(particles, p => p.layerNum = 7);
		GameObject target = new GameObject("target");
		GameObject follower = new GameObject("follower");
		Engine.Add<FollowTransform>(follower, f => f.targetTransform = target.transform);
		target.transform.position = new Vector3(3, 4, 0);
		// A single frame is enough for particleLayer to set sorting order 7 and for
		// FollowTransform to copy the target's position.
		Engine.Frame();
		Assert.Equal(7, particles.GetComponent<Renderer>().sortingOrder);
		Assert.Equal(new Vector3(3, 4, 0), follower.transform.position);
		Play.Script<gameSE>("SoundClip").playSE("coll_drop");
		Assert.True(Play.Printed("[se] coll_drop"));
		Play.NoErrors();
	}

	static void StartCoroutineOn(System.Collections.IEnumerator routine) => Play.Script<tTarget_table>("tTarget_table").StartCoroutine(routine);
}
