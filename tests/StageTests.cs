/*
 * Plays the stage scene shugyou and checks question order, stage kinds, answer choices, clears,
 * wrong answers and pause. OpenStage puts selectStage and currentDan in front of any extra prefs
 * and passes them all through Play.Slot1, so every run plays slot 1. The tests poll
 * tTarget_game.enableClick and gameScript.rightChoice in order to answer, and then read the
 * results back from PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
	static void OpenStage(int stage, params object[] more)
	{
		object[] prefs = new object[more.Length + 4];
		// Four stages make one table, so (stage + 3) / 4 gives the table: stages 5 and 8 give 2,
		// and stage 12 gives 3.
		new object[] { "selectStage", stage, "currentDan", (stage + 3) / 4 }.CopyTo(prefs, 0);
		more.CopyTo(prefs, 4);
		Play.Open("shugyou", Play.Slot1(prefs));
	}

	// Job 9
	[Fact]
	public void StageAsksTheTableInOrderAndAClearOpensTheNextStage()
	{
		OpenStage(5);
		// Stage 5 asks 2×1 through 2×9 in order, and the right button's sprite shows the product;
		// for q = 4 that is choSprite8.
		for (int q = 1; q < 10; q++)
		{
			Play.WaitForQuestion();
			Assert.Equal("numSprite2", Play.Sprite("numbers_1"));
			Assert.Equal("numSprite" + q, Play.Sprite("numbers_2"));
			Assert.Equal("choSprite" + 2 * q, Play.Sprite("cn_" + gameScript.rightChoice));
			Engine.Tap("chosen" + gameScript.rightChoice);
		}
		// Seven seconds covers the clear. A first clear sets the stage to 2, opens stage 6 at 1
		// and records openNewStage as 6. The nine right answers go to 1_correct and to
		// 1_tokuiDan2.
		Engine.Wait(7);
		Play.Scene("treasure");
		Assert.Equal(2, PlayerPrefs.GetInt("1_Stage5"));
		Assert.Equal(1, PlayerPrefs.GetInt("1_Stage6"));
		Assert.Equal(9, PlayerPrefs.GetInt("1_correct"));
		Assert.Equal(9, PlayerPrefs.GetInt("1_tokuiDan2"));
		Assert.Equal(6, PlayerPrefs.GetInt("openNewStage"));
		Play.NoErrors();
	}

	/// <summary>
	/// For each row, orbN present and orbN+1 absent pin the exact orb count, and the life objects
	/// pin the lives; stage 1 has no lives and stage 99 has one.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 9, "bgm_shugyou")]
	[InlineData(2, 3, 9, "bgm_jisen")]
	[InlineData(8, 3, 15, "bgm_boss")]
	[InlineData(99, 1, 20, "bgm_mugen")]
	public void StageKindSetsOrbsLivesAndMusic(int stage, int lives, int orbs, string bgm)
	{
		OpenStage(stage);
		Play.WaitForQuestion();
		Assert.NotNull(Engine.Lookup("orb" + orbs));
		Assert.Null(Engine.Lookup("orb" + (orbs + 1)));
		Assert.Equal(lives > 0, Engine.Lookup("life" + lives) != null);
		Assert.Null(Engine.Lookup("life" + (lives + 1)));
		Assert.Equal(0.4f, GameObject.Find(bgm).GetComponent<AudioSource>().volume);
		Play.NoErrors();
	}

	[Fact]
	public void EndlessModeBringsEveryBossAndBossStageItsOwn()
	{
		OpenStage(99, "1_tokuiDan9", 50);
		Play.WaitForQuestion();
		for (int i = 1; i < 10; i++) Assert.Equal("bossPosition", Engine.Lookup("boss" + i).transform.parent.gameObject.name);
		// Each right answer counts for the table drawn for it.
		int[] right = new int[10];
		for (int q = 0; q < 3; q++)
		{
			// Sprite names are numSprite plus a digit, so Substring(9) gives the table drawn for
			// that question.
			right[int.Parse(Play.Sprite("numbers_1").Substring(9))]++;
			Engine.Tap("chosen" + gameScript.rightChoice);
			Play.WaitForQuestion();
		}
		// Table 9 started at 50, so its count is 50 plus its right answers; every other table
		// holds only its right answers.
		for (int t = 1; t < 10; t++) Assert.Equal((t == 9 ? 50 : 0) + right[t], PlayerPrefs.GetInt("1_tokuiDan" + t));
		OpenStage(12);
		Play.WaitForQuestion();
		Assert.Equal("Boss", Engine.Lookup("boss3(Clone)").transform.parent.gameObject.name);
		Play.NoErrors();
	}

	[Fact]
	public void ClearedRandomStageGivesOneLife()
	{
		// A stage already cleared to 2 starts with one life, not the three a fresh stage 2 gets in
		// the theory above.
		OpenStage(2, "1_Stage2", 2);
		Play.WaitForQuestion();
		Assert.NotNull(Engine.Lookup("life1"));
		Assert.Null(Engine.Lookup("life2"));
	}

	[Fact]
	public void ChoicesHoldTheProductBehindRightChoiceAndNoneBelowZero()
	{
		OpenStage(1);
		gameScript game = Play.Script<gameScript>("gameScript");
		for (int dan = 1; dan < 10; dan++)
			for (int m = 1; m < 10; m++)
				for (int n = 0; n < 30; n++)
				{
					// Each call must return three distinct non-negative choices with the product
					// at index rightChoice - 1; 30 calls per product sample the randomness.
					int[] choices = game.createChosenNum(dan, dan * m);
					Assert.Equal(dan * m, choices[gameScript.rightChoice - 1]);
					Assert.All(choices, c => Assert.True(c >= 0));
					Assert.Equal(3, new System.Collections.Generic.HashSet<int>(choices).Count);
				}
	}

	[Theory]
	[InlineData(3, 2, 0, 3, 1, "treasure")]
	[InlineData(2, 3, 2, 3, 2, "map")]
	[InlineData(4, 1, 0, 2, 0, "treasure")]
	public void ClearRaisesStatusAndOpensTheNextStageOnlyFromZeroAndNotAfterABoss(int stage, int status, int next, int newStatus, int newNext, string scene)
	{
		// Stage 3 rises from 2 to 3 and opens stage 4 from 0 to 1. Stage 2 rises no further than
		// 3, leaves its next stage at 2 and returns to the map. Stage 4 rises from 1 to 2 and
		// leaves stage 5 at 0.
		OpenStage(stage, "1_Stage" + stage, status, "1_Stage" + (stage + 1), next);
		Play.ClearStage();
		Play.Scene(scene);
		Assert.Equal(newStatus, PlayerPrefs.GetInt("1_Stage" + stage));
		Assert.Equal(newNext, PlayerPrefs.GetInt("1_Stage" + (stage + 1)));
		Play.NoErrors();
	}

	[Fact]
	public void WrongAnswerOpensPenaltyRoundCountingMultiplierTimesTable()
	{
		OpenStage(9);
		Play.WaitForQuestion();
		Engine.Tap("chosen" + gameScript.rightChoice);
		Play.WaitForQuestion();
		// rightChoice % 3 + 1 always picks another button: 1 gives 2, 2 gives 3, and 3 gives 1.
		Engine.Tap("chosen" + (gameScript.rightChoice % 3 + 1));
		Engine.Wait(1);
		Assert.Equal(1, PlayerPrefs.GetInt("1_nigateDan3"));
		Assert.Equal(0, Play.Local("miss").x);
		// The miss on the second question, 3×2, opens a round with two onigiri and no third;
		// missN_1 and missN_2 show 6 and 0.
		Play.TapAndWait("onigiriC1", 0.5f);
		Play.TapAndWait("onigiriC2", 0.5f);
		Assert.Null(Engine.Lookup("onigiriC3"));
		Assert.Equal("numSprite6", Play.Sprite("missN_1"));
		Assert.Equal("numSprite0", Play.Sprite("missN_2"));
		Assert.Equal(2, Play.Count("[se] game_orbclear"));
		Play.TapAndWait("but_quit_ani", 1);
		Play.WaitForQuestion();
		// After quitting the round the stage goes on to the next question, 3×3.
		Assert.Equal("numSprite3", Play.Sprite("numbers_2"));
		Play.NoErrors();
	}

	[Fact]
	public void LosingTheLastLifeFailsTheStageBackToMap()
	{
		// With one life, a single wrong answer fails the stage; the stage stays at 2 and 1_wrong
		// becomes 1.
		OpenStage(6, "1_Stage6", 2);
		Play.WaitForQuestion();
		Engine.Tap("chosen" + (gameScript.rightChoice % 3 + 1));
		Engine.Wait(2);
		Assert.Null(Engine.Lookup("life1"));
		Play.TapAndWait("but_quit_ani", 1);
		Play.Scene("map");
		Assert.Equal(2, PlayerPrefs.GetInt("1_Stage6"));
		Assert.Equal(1, PlayerPrefs.GetInt("1_wrong"));
		Play.NoErrors();
	}

	[Fact]
	public void BackPausesAndResumes()
	{
		OpenStage(1);
		// The first back sets timeScale to 0 and brings the pause plane to x 0; the second
		// restores 1, and the questions resume.
		Engine.Back();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, Play.Local("PausePlaneBlack").x);
		Engine.Back();
		Assert.Equal(1, Time.timeScale);
		Play.WaitForQuestion();
		Assert.True(tTarget_game.enableClick);
		Play.NoErrors();
	}
}
