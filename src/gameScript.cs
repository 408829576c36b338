/*
 * Runs one multiplication-drill stage in a Unity scene. Start reads the chosen record and stage
 * from PlayerPrefs, sets the question range, question count and a mode value, then builds the
 * background, character, life icons and progress orbs before it asks the first question. Each
 * question comes from createQuestion, which picks a multiplier, builds three consecutive multiples
 * of the current table and shows them. correctAnswer lights an orb and moves on. wrongAnswer costs
 * a life and then either ends the stage or opens a counting screen that must be cleared first.
 * Once qNum passes tNum, clearStage saves progress and loads the treasure or map scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class gameScript: MonoBehaviour {
	//Sprites
	public Sprite[] numSprite = new Sprite[10];
	/// <summary>
	/// Indexed by a choice value, so every value from createChosenNum must lie in 0..100. Traced
	/// through that method, the lowest value is 0 (table 3, multiplier 1 gives 0, 3, 6) and the
	/// highest is 90 (table 9, multiplier 8 with the answer first gives 72, 81, 90).
	/// </summary>
	public Sprite[] choSprite = new Sprite[101]; 
	/// <summary>
	/// Index 1 replaces the chest sprite only on a boss stage whose saved status is 2.
	/// </summary>
	public Sprite[] chestSprite = new Sprite[2]; 
	public Sprite[] modeSprite = new Sprite[4]; 
	public Sprite[] bossNameSprite = new Sprite[9]; 
	/// <summary>
	/// One of these seven sprites is picked by Random.Range(0, 7) in kakureChara.
	/// </summary>
	public Sprite[] kakureSprite= new Sprite[7];
	//Objects
	public GameObject wellDoneParticle;
	//Variables
	private int selectKiroku;
	private int selectGender;
	private int stageNum;
	[NonSerialized]
	public static int bossBool;
	/// <summary>
	/// Times table being asked. readData sets it to the stage number divided by 4 and rounded up,
	/// so stages 1-4 give 1 and stage 5 gives 2. In endless mode nextQuestion redraws it for every
	/// question.
	/// </summary>
	private int danNum;
	/// <summary>
	/// Multiplier of the current question. After a wrong answer it also sets how many plates
	/// setMiss lays out.
	/// </summary>
	private int secNum;
	/// <summary>
	/// One-based number of the current question, also used as the number of the orb to light.
	/// lightOrb advances it.
	/// </summary>
	private int qNum;
	/// <summary>
	/// When true, createQuestion draws a random multiplier from rangeMin..rangeMax. When false,
	/// question k always uses multiplier k.
	/// </summary>
	private bool training;
	private int rangeMin;
	private int rangeMax;
	/// <summary>
	/// Multiplier of the previous question, kept so that createQuestion never asks the same
	/// multiplier twice in a row.
	/// </summary>
	private int qBefore;
	/// <summary>
	/// Number of questions in the stage. It is also the number of orbs created and sets where the
	/// chest is placed.
	/// </summary>
	private int tNum;
	/// <summary>
	/// Lives left. 99 is a sentinel meaning no limit: wrongAnswer never decrements it, so the stage
	/// cannot fail.
	/// </summary>
	private int missCount; 
	/// <summary>
	/// Plates still to be cleared on the miss screen; onigiri lights the orb when this reaches
	/// zero.
	/// </summary>
	private int onigiriCount;
	/// <summary>
	/// Running total shown in the two missN digit sprites during the miss screen.
	/// </summary>
	private int onigiriCno;
	private int wrongCount;
	private int correctCount;
	private string currentQuestion;
	/// <summary>
	/// Saved status of this stage for the current record. saveData writes 2 or 3 to it, and the
	/// next stage is unlocked at 1; endless mode forces it to 0.
	/// </summary>
	private int currentData;
	/// <summary>
	/// Correct-answer count per record and per table, stored under "_tokuiDan" plus the table
	/// number.
	/// </summary>
	private int tokui;
	/// <summary>
	/// Wrong-answer count per record and per table, stored under "_nigateDan" plus the table
	/// number.
	/// </summary>
	private int nigate;
	private GameObject cn1;
	private GameObject cn2;
	private GameObject cn3;
	private GameObject qAni;
	[NonSerialized]
	public static int rightChoice;
	private voiceTable audioScript;
	private gameSE audioSE;
	private GameObject bgmObject;
	[NonSerialized]
	public static int valueAnswer1;
	[NonSerialized]
	public static int valueAnswer2;
	[NonSerialized]
	public static int valueAnswer3;
	
	/// <summary>
	/// Runs as a coroutine so that each setup step can finish, including waits and animations,
	/// before the next one begins.
	/// </summary>
	public IEnumerator Start() {
		// Must run before playBGM and the loaders, because it sets bossBool, danNum and tNum,
		// which they all read.
		readData();
		playBGM(bossBool);
		// readData has already started setChest, but that coroutine waits 0.8 s before its first
		// use of audioSE, and these assignments happen in the same frame, well before the wait
		// ends.
		audioScript = (voiceTable) GameObject.Find("SoundClip").GetComponent(typeof(voiceTable));
		audioSE = (gameSE) GameObject.Find("SoundClip").GetComponent(typeof(gameSE));
		correctCount = 0;
		wrongCount = 0;
		// loadCharacter creates the object named "kazu" that nextQuestion looks up, so both
		// loaders must finish before the first question.
		yield return StartCoroutine("loadObject");
		yield return StartCoroutine("loadCharacter");
		// Choice slots and the question animation are looked up once here and reused for every
		// question.
		cn1 = GameObject.Find("cn_1");
		cn2 = GameObject.Find("cn_2");
		cn3 = GameObject.Find("cn_3");
		qAni = GameObject.Find("q2");
		// Creates one orb for each question in the stage.
		setOrb(tNum);
		yield return new WaitForSeconds(1);
		
		yield return StartCoroutine_Auto(startScreen());
		yield return StartCoroutine_Auto(zanki());
		GameObject.Find("qAnimation").GetComponent<Animation>().Play("q_showGroup");
		
		// In boss mode the choice group is moved to x 0, and the three scroll doors get their open
		// trigger before the first question.
		if (bossBool == 6) {
			Vector3 choicePos = GameObject.Find("choice").transform.localPosition;
			choicePos.x = 0;
			GameObject.Find("choice").transform.localPosition = choicePos;
			(GameObject.Find("door_makimono_1").GetComponent(typeof(Animator)) as Animator).SetTrigger("open");
			(GameObject.Find("door_makimono_2").GetComponent(typeof(Animator)) as Animator).SetTrigger("open");
			(GameObject.Find("door_makimono_3").GetComponent(typeof(Animator)) as Animator).SetTrigger("open");
		}
		
		nextQuestion();
	}
	
	public virtual void readData() {
		selectKiroku = PlayerPrefs.GetInt("selectKiroku");
		stageNum = PlayerPrefs.GetInt("selectStage");
		selectGender = PlayerPrefs.GetInt(((selectKiroku.ToString()) + "_genderUser"));
		
		// Float division keeps the fraction for Ceil: stage 6 gives 1.5, which rounds up to table
		// 2.
		float stageRatio = ((float) stageNum / 4f);
		int bossCard = 0;
		
		// Stage 99 is endless mode. Its table is drawn at random per question in nextQuestion,
		// which also reads that table's nigate/tokui counts; 9 here only seeds the first pick.
		if (stageNum == 99) {
			danNum = 9;
		} else {
			danNum = ((int) Mathf.Ceil(stageRatio));
		}
		
		// Per-table counters keyed by record and table; with record 1 and table 3 the key is
		// "1_nigateDan3".
		nigate = PlayerPrefs.GetInt((((selectKiroku.ToString()) + "_nigateDan") + (danNum.ToString())));
		tokui = PlayerPrefs.GetInt((((selectKiroku.ToString()) + "_tokuiDan") + (danNum.ToString())));
		// Each group of four stages follows one pattern: first ordered multipliers 1-9 (bossBool
		// 0), then random 1-5, then random 6-9 (bossBool 3), then a boss stage with random 1-9
		// (bossBool 6) and a bossCard value. Question counts grow with the group. A stage number
		// with no branch leaves these fields as they were.
		int stage = stageNum;
		if (stage == 1) {
			training = false;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 9;
			bossBool = 0;
		} else if (stage == 2) {
			training = true;
			rangeMin = 1;
			rangeMax = 5;
			tNum = 9;
			bossBool = 3;
		} else if (stage == 3) {
			training = true;
			rangeMin = 6;
			rangeMax = 9;
			tNum = 9;
			bossBool = 3;
		} else if (stage == 4) {
			training = true;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 12;
			bossBool = 6;
			bossCard = 601;
		} else if (stage == 5) {
			training = false;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 9;
			bossBool = 0;
		} else if (stage == 6) {
			training = true;
			rangeMin = 1;
			rangeMax = 5;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 7) {
			training = true;
			rangeMin = 6;
			rangeMax = 9;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 8) {
			training = true;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 15;
			bossBool = 6;
			bossCard = 602;
		} else if (stage == 9) {
			training = false;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 9;
			bossBool = 0;
		} else if (stage == 10) {
			training = true;
			rangeMin = 1;
			rangeMax = 5;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 11) {
			training = true;
			rangeMin = 6;
			rangeMax = 9;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 12) {
			training = true;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 15;
			bossBool = 6;
			bossCard = 603;
		} else if (stage == 13) {
			training = false;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 9;
			bossBool = 0;
		} else if (stage == 14) {
			training = true;
			rangeMin = 1;
			rangeMax = 5;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 15) {
			training = true;
			rangeMin = 6;
			rangeMax = 9;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 16) {
			training = true;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 18;
			bossBool = 6;
			bossCard = 604;
		} else if (stage == 17) {
			training = false;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 9;
			bossBool = 0;
		} else if (stage == 18) {
			training = true;
			rangeMin = 1;
			rangeMax = 5;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 19) {
			training = true;
			rangeMin = 6;
			rangeMax = 9;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 20) {
			training = true;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 18;
			bossBool = 6;
			bossCard = 605;
		} else if (stage == 21) {
			training = false;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 9;
			bossBool = 0;
		} else if (stage == 22) {
			training = true;
			rangeMin = 1;
			rangeMax = 5;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 23) {
			training = true;
			rangeMin = 6;
			rangeMax = 9;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 24) {
			training = true;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 18;
			bossBool = 6;
			bossCard = 606;
		} else if (stage == 25) {
			training = false;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 9;
			bossBool = 0;
		} else if (stage == 26) {
			training = true;
			rangeMin = 1;
			rangeMax = 5;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 27) {
			training = true;
			rangeMin = 6;
			rangeMax = 9;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 28) {
			training = true;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 18;
			bossBool = 6;
			bossCard = 607;
		} else if (stage == 29) {
			training = false;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 9;
			bossBool = 0;
		} else if (stage == 30) {
			training = true;
			rangeMin = 1;
			rangeMax = 5;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 31) {
			training = true;
			rangeMin = 6;
			rangeMax = 9;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 32) {
			training = true;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 18;
			bossBool = 6;
			bossCard = 608;
		} else if (stage == 33) {
			training = false;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 9;
			bossBool = 0;
		} else if (stage == 34) {
			training = true;
			rangeMin = 1;
			rangeMax = 5;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 35) {
			training = true;
			rangeMin = 6;
			rangeMax = 9;
			tNum = 12;
			bossBool = 3;
		} else if (stage == 36) {
			training = true;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 18;
			bossBool = 6;
			bossCard = 609;
		} else if (stage == 99) {
			training = true;
			rangeMin = 1;
			rangeMax = 9;
			tNum = 20;
			bossBool = 9;
		}
		
		// Stored for every stage; non-boss stages store 0. setChest may clear it again.
		PlayerPrefs.SetInt("bossCard",bossCard);
		
		// Questions count from 1. setChest runs as a coroutine alongside the rest of Start.
		qNum = 1;
		StartCoroutine_Auto(setChest());
	}
	
	/// <summary>
	/// The parameter hides the static field of the same name. Any value other than 3, 6 or 9 falls
	/// back to the same track as 0.
	/// </summary>
	public virtual void playBGM(int bossBool) {
		if (bossBool == 0) {
			bgmObject = GameObject.Find("bgm_shugyou");
		} else if (bossBool == 3) {
			bgmObject = GameObject.Find("bgm_jisen");
		} else if (bossBool == 6) {
			bgmObject = GameObject.Find("bgm_boss");
		} else if (bossBool == 9) {
			bgmObject = GameObject.Find("bgm_mugen");
		} else {
			bgmObject = GameObject.Find("bgm_shugyou");
		}
		
		bgmObject.GetComponent<AudioSource>().volume = 0.4f;
		bgmObject.GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Shows a jumping chest past the last orb while the stage has not reached saved status 3.
	/// </summary>
	public virtual IEnumerator setChest() {
		bool expectedBoss = true;
		currentData = PlayerPrefs.GetInt((((selectKiroku.ToString()) + "_Stage") + (stageNum.ToString())));
		// Endless mode ignores the saved status, so its chest is always shown.
		if (stageNum == 99) {
			currentData = 0;
		}
		GameObject chestObj = GameObject.Find("chest_closed");
		if (currentData < 3) {
			// Only a boss stage already at status 2 gets the alternate chest sprite and keeps its
			// bossCard; every other case clears bossCard.
			if ((checkBoss(stageNum) == expectedBoss) && (currentData == 2)) {
				((SpriteRenderer) chestObj.GetComponent(typeof(SpriteRenderer))).sprite = chestSprite[1];
			} else {
				PlayerPrefs.SetInt("bossCard", 0);
			}
			
			yield return new WaitForSeconds(0.8f);
			audioSE.playSE("game_treasure");
			chestObj.GetComponent<Animation>().Play("treasureJump");
			float chestPos;
			// Orbs sit 2 units apart, and those past the twelfth go on a second row, so the chest
			// lands just past the last orb. With tNum 9 its x is 9*2+2.8 = 20.8. With tNum 15 it
			// is (15-12)*2+2.8-0.4 = 8.4, at y 0.94 instead of -0.94.
			if (tNum > 12) {
				chestPos = (((tNum - 12) * 2) + 2.8f);
				GameObject.Find("chest").transform.localPosition = new Vector3((chestPos - 0.4f), 0.94f, 0);
			} else {
				chestPos = ((tNum * 2) + 2.8f);
				GameObject.Find("chest").transform.localPosition = new Vector3(chestPos, -0.94f, 0);
			}
		}
	}
	
	/// <summary>
	/// True only for multiples of 4 from 4 to 36; endless stage 99 is not a boss stage.
	/// </summary>
	public virtual bool checkBoss(int sNum) {
		bool isBoss;
		switch (sNum) {
			case 4		:
			case 8		:
			case 12		:
			case 16		:
			case 20		:
			case 24		:
			case 28		:
			case 32		:
			case 36		: {
				isBoss = true;
				break;
			}
			default		: {
				isBoss = false;
				break;
			}
		}
		return isBoss;
	}
	
	public virtual IEnumerator loadObject() {
		// A zero-second wait defers the loading to a later frame.
		yield return new WaitForSeconds(0);
		GameObject bG = null;
		if (bossBool == 0) {
			bG = ((GameObject) Instantiate((Resources.Load("set/BG_shugyou"))));
		} else if (bossBool == 3) {
			bG = ((GameObject) Instantiate((Resources.Load("set/BG_jisen"))));
		} else if (bossBool == 6) {
			bG = ((GameObject) Instantiate((Resources.Load("set/BG_boss"))));
		} else if (bossBool == 9) {
			bG = ((GameObject) Instantiate((Resources.Load("set/BG_mugen"))));
		}
		// The background prefab is parented under BG and centred on it.
		bG.transform.parent = GameObject.Find("BG").transform;
		bG.transform.localPosition = new Vector3(0, 0, 0);
	}
	
	public virtual IEnumerator loadCharacter() {
		yield return new WaitForSeconds(0);
		GameObject boss = null;
		// Modes 0, 3 and 9 create the player character, picked by selectGender (1 picks
		// KmaruMulti, anything else KzhaMulti), and rename it "kazu". nextQuestion, clearStage,
		// failStage and setMiss find it by that name, which is why they skip it in boss mode.
		if (bossBool == 0) {
			if (selectGender == 1) {
				boss = ((GameObject) Instantiate((Resources.Load("character/KmaruMulti"))));
			} else {
				boss = ((GameObject) Instantiate((Resources.Load("character/KzhaMulti"))));
			}
			
			boss.transform.parent = GameObject.Find("Kazumaru").transform;
			boss.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			boss.transform.localPosition = new Vector3(0, 0, 0);
			boss.name = "kazu";
		} else if (bossBool == 3) {
			if (selectGender == 1) {
				boss = ((GameObject) Instantiate((Resources.Load("character/KmaruMulti"))));
			} else {
				boss = ((GameObject) Instantiate((Resources.Load("character/KzhaMulti"))));
			}
			
			boss.transform.parent = GameObject.Find("Kazumaru").transform;
			boss.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			boss.transform.localPosition = new Vector3(0, 0, 0);
			boss.name = "kazu";
		} else if (bossBool == 6) {
			// Boss mode loads the boss prefab for the current table instead of the player
			// character.
			boss = ((GameObject) Instantiate((Resources.Load(("character/boss" + (danNum))))));
			boss.transform.parent = GameObject.Find("Boss").transform;
			boss.transform.localPosition = new Vector3(0, 0, 0);
		} else if (bossBool == 9) {
			if (selectGender == 1) {
				boss = ((GameObject) Instantiate((Resources.Load("character/KmaruMulti"))));
			} else {
				boss = ((GameObject) Instantiate((Resources.Load("character/KzhaMulti"))));
			}
			
			boss.transform.parent = GameObject.Find("Kazumaru").transform;
			boss.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			boss.transform.localPosition = new Vector3(0, 0, 0);
			boss.name = "kazu";
			// Endless mode also needs every table's boss available, because the table changes with
			// each question.
			mugenBoss();
		}
	}
	
	/// <summary>
	/// Creates boss1..boss9 under bossPosition and parks each at x 100. changeQuestion moves the
	/// current table's boss to x 0, and nextQuestion parks it again.
	/// </summary>
	public virtual void mugenBoss() {
		for (var i = 1; i < 10; i++) {
			GameObject wf = null;
			wf = ((GameObject) Instantiate((Resources.Load(("character/boss" + (i))))));
			wf.name = ("boss" + (i));
			wf.transform.parent = GameObject.Find("bossPosition").transform;
			wf.transform.localScale = new Vector3(1, 1, 1);
			wf.transform.localPosition = new Vector3(100, 0, 0);
		}
	}
	
	public virtual void nextQuestion() {
		Debug.Log("nextQuestion");
		// Resets the character pose before each question; boss mode has no "kazu" object.
		if (bossBool != 6) {
			((chara_script) GameObject.Find("kazu").GetComponent(typeof(chara_script))).disablePose();
			StartCoroutine_Auto(((chara_script) GameObject.Find("kazu").GetComponent(typeof(chara_script))).changePose("default"));
		}
		
		// lightOrb raises qNum past tNum after the last question, so this marks the stage as
		// finished.
		if (qNum == (tNum + 1)) {
			StartCoroutine_Auto(clearStage());
		} else {
			if (bossBool == 9) {
				// Parks the previous table's boss first, because danNum is about to change.
				// Random.Range with ints excludes the upper bound, so the new table is 1 to 9.
				GameObject.Find(("boss" + (danNum))).transform.localPosition = new Vector3(100, 0, 0);
				danNum = UnityEngine.Random.Range(1, 10);
				nigate = PlayerPrefs.GetInt((((selectKiroku.ToString()) + "_nigateDan") + (danNum.ToString())));
				tokui = PlayerPrefs.GetInt((((selectKiroku.ToString()) + "_tokuiDan") + (danNum.ToString())));
			}
			
			StartCoroutine_Auto(createQuestion(danNum, training, rangeMin, rangeMax));
		}
	}
	
	public virtual IEnumerator startScreen() {
		audioSE.playSE("game_dong");
		yield return new WaitForSeconds(0.5f);
	}
	
	/// <summary>
	/// Sets the life count and adds one life icon per life, spaced out by short waits.
	/// </summary>
	public virtual IEnumerator zanki() {
		int lifeNumber = zankiFind();
		// No lives means an untimed stage, so the 99 sentinel turns off life loss in wrongAnswer.
		if (lifeNumber == 0) {
			missCount = 99;
		} else {
			missCount = lifeNumber;
		}
		
		for (var i = 1; i < (lifeNumber + 1); i++) {
			audioSE.playSE("game_zanki");
			GameObject lifeIcon = null;
			if (selectGender == 1) {
				lifeIcon = GameObject.Find("lifeB");
			} else {
				lifeIcon = GameObject.Find("lifeG");
			}
			
			GameObject newZanki = ((GameObject) GameObject.Instantiate(lifeIcon, new Vector3(0, 0, 0), Quaternion.identity));
			newZanki.transform.parent = GameObject.Find("Zanki").transform;
			// Icons stack downward 0.85 apart and are named life1..lifeN, so zankiErase(missCount)
			// always removes the lowest remaining icon.
			newZanki.transform.localPosition = new Vector3(0, (0 - (0.85f * (i - 1))), 0);
			newZanki.name = ("life" + (i));
			yield return new WaitForSeconds(0.15f);
		}
		yield return new WaitForSeconds(0.2f);
	}
	
	/// <summary>
	/// Non-training stages get 0 lives, which means no limit. A training stage already cleared
	/// (saved status above 1) gets 1 life, otherwise 3. Endless mode always gets 1.
	/// </summary>
	public virtual int zankiFind() {
		int lives;
		if (!training) {
			lives = 0;
		} else {
			int stageStatus = PlayerPrefs.GetInt((((selectKiroku.ToString()) + "_Stage") + (stageNum.ToString())));
			if (stageStatus > 1) {
				lives = 1;
			} else {
				lives = 3;
			}
		}
		
		if (bossBool == 9) {
			lives = 1;
		}
		
		return lives;
	}
	
	public virtual void zankiErase(int zNum) {
		UnityEngine.Object.Destroy(GameObject.Find(("life" + (zNum))));
	}
	
	public virtual IEnumerator clearStage() {
		if (bossBool != 6) {
			StartCoroutine_Auto(((chara_script) GameObject.Find("kazu").GetComponent(typeof(chara_script))).changePose("clear"));
		}
		
		audioSE.playSE("game_clear");
		audioSE.playSE("game_blowup");
		// Progress is saved before the 3 s celebration and fade, so it is stored even though the
		// scene change comes later.
		bool goTreasure = saveData();
		wellDoneParticle.active = true;
		blowupDoor(GameObject.Find("chosen1"), GameObject.Find("ParticleSmoke"));
		blowupDoor(GameObject.Find("chosen2"), GameObject.Find("ParticleSmoke2"));
		blowupDoor(GameObject.Find("chosen3"), GameObject.Find("ParticleSmoke3"));
		UnityEngine.Object.Destroy(GameObject.Find("Question"));
		yield return new WaitForSeconds(3);
		StartCoroutine_Auto(((blackTrans) GameObject.Find("PlaneBlack").GetComponent(typeof(blackTrans))).fadeInOut(10, 0.5f, true));
		yield return new WaitForSeconds(1);
		toTreasure(goTreasure);
	}
	
	/// <summary>
	/// Status moves from below 2 to 2, or from 2 to 3, and both of these go to the treasure scene.
	/// A stage already at 3 stays there and returns to the map. Endless mode always goes to the
	/// treasure scene.
	/// </summary>
	public virtual bool saveData() {
		bool goTreasure;
		int status;
		if (currentData < 2) {
			status = 2;
			goTreasure = true;
		} else if (currentData == 2) {
			status = 3;
			goTreasure = true;
		} else {
			status = 3;
			goTreasure = false;
		}
		
		if (stageNum == 99) {
			goTreasure = true;
		}
		
		PlayerPrefs.SetInt((((selectKiroku.ToString()) + "_Stage") + (stageNum.ToString())), status);
		saveStatus(correctCount,wrongCount);
		// Reset on every clear, so openNewStage holds a stage number only when this clear unlocked
		// one.
		PlayerPrefs.SetInt("openNewStage", 0);
		
		// Only non-boss stages unlock their successor, and only when it is still at status 0; for
		// example, clearing stage 3 sets stage 4 to 1.
		if (!checkBoss(stageNum)) {
			int nextStage = (stageNum + 1);
			int nextStatus = PlayerPrefs.GetInt((((selectKiroku.ToString()) + "_Stage") + (nextStage.ToString())));
			if (nextStatus == 0) {
				PlayerPrefs.SetInt((((selectKiroku.ToString()) + "_Stage") + (nextStage.ToString())), 1);
				PlayerPrefs.SetInt("openNewStage", nextStage);
			}
		}
		
		return goTreasure;
	}
	
	/// <summary>
	/// Adds this run's counts to the stored per-record totals. Afterwards correctCount and
	/// wrongCount hold those totals instead of the run's counts.
	/// </summary>
	public virtual void saveStatus(int cCount, int wCount) {
		int oldCorrect = PlayerPrefs.GetInt((selectKiroku.ToString()) + "_correct");
		int oldWrong = PlayerPrefs.GetInt((selectKiroku.ToString()) + "_wrong");
		correctCount = (oldCorrect + cCount);
		wrongCount = (oldWrong + wCount);
		PlayerPrefs.SetInt((selectKiroku.ToString()) + "_correct", correctCount);
		PlayerPrefs.SetInt((selectKiroku.ToString()) + "_wrong", wrongCount);
		Debug.Log(((selectKiroku.ToString()) + "_wrong=" + wrongCount));
		Debug.Log(((selectKiroku.ToString()) + "_correct=" + correctCount));
	}
	
	public virtual void toTreasure(bool yesNo) {
		if (yesNo) {
			Application.LoadLevel("treasure");
		} else {
			Application.LoadLevel("map");
		}
	}
	
	public virtual IEnumerator failStage() {
		if (bossBool != 6) {
			StartCoroutine_Auto(((chara_script) GameObject.Find("kazu").GetComponent(typeof(chara_script))).changePose("fail"));
		}
		
		audioSE.playSE("game_fail");
		// Swaps the stage music for the failure track.
		bgmObject.GetComponent<AudioSource>().Stop();
		GameObject.Find("bgm_fail").GetComponent<AudioSource>().Play();
		saveStatus(correctCount,wrongCount);
		yield return new WaitForSeconds(1);
		// Re-enables input and brings in the quit button after the failure animation starts.
		tTarget_game.enableClick = true;
		GameObject.Find("but_quit_ani").GetComponent<Animation>().Play("but_footer_in");
		(GameObject.Find("FailGame").GetComponent(typeof(Animator)) as Animator).Play("halffade", -1, 0f);
	}
	
	/// <summary>
	/// Copies the template named "orb" once per question, naming them orb1..orbN to match qNum. The
	/// first twelve sit on row y 0 at x = 2i; later ones go to row y 2 at x = (i-12)*2, so orb 15
	/// sits at (6, 2).
	/// </summary>
	public virtual void setOrb(int orbNumber) {
		for (var i = 1; i < (orbNumber + 1); i++) {
			GameObject cO = ((GameObject) Instantiate((GameObject.Find("orb")), new Vector3((i * 2), 0, 0), Quaternion.identity));
			cO.name = ("orb" + (i));
			cO.transform.parent = GameObject.Find("orbGround").transform;
			cO.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			if (i > 12) {
				cO.transform.localPosition = new Vector3(((i - 12) * 2), 2, 0);
			} else {
				cO.transform.localPosition = new Vector3((i * 2), 0, 0);
			}
		}
	}
	
	/// <summary>
	/// Marks orb orbN as lit and plays the shared orb particle at its position.
	/// </summary>
	public virtual void orbOn(int orbN) {
		audioSE.playSE("game_orbclear");
		GameObject cO = GameObject.Find((("orb" + (orbN.ToString()))));
		GameObject pO = GameObject.Find("ParticleOrb");
		(cO.GetComponent(typeof(Animator)) as Animator).SetBool("on", true);
		pO.transform.position = cO.transform.position;
		pO.GetComponent<ParticleSystem>().Play();
	}
	
	public virtual void orbOff(int orbN) {
		(GameObject.Find((("orb" + (orbN.ToString())))).GetComponent(typeof(Animator)) as Animator).SetTrigger("offTrigger");
	}
	
	/// <summary>
	/// The smoke is placed at the door before the door is moved to x 100, so it plays where the
	/// door was.
	/// </summary>
	public virtual void blowupDoor(GameObject cDoor, GameObject pSmoke) {
		pSmoke.transform.position = cDoor.transform.position;
		pSmoke.GetComponent<ParticleSystem>().Play();
		Vector3 doorPos = cDoor.transform.localPosition;
		doorPos.x = 100;
		cDoor.transform.localPosition = doorPos;
	}
	
	/// <summary>
	/// True plays both clips forward from the start. False sets time to the clip length and speed
	/// to -1, so the same clips play backwards.
	/// </summary>
	public virtual void bossAnimation(bool upOut) {
		GameObject cob = GameObject.Find("Boss");
		GameObject cbb = GameObject.Find("bgBoss");
		if (upOut) {
			cob.GetComponent<Animation>()["boss_cameraup"].time = 0;
			cob.GetComponent<Animation>()["boss_cameraup"].speed = 1;
			cbb.GetComponent<Animation>()["boss_bg_up"].time = 0;
			cbb.GetComponent<Animation>()["boss_bg_up"].speed = 1;
		} else {
			cob.GetComponent<Animation>()["boss_cameraup"].time = cob.GetComponent<Animation>()["boss_cameraup"].length;
			cob.GetComponent<Animation>()["boss_cameraup"].speed = -1;
			cbb.GetComponent<Animation>()["boss_bg_up"].time = cbb.GetComponent<Animation>()["boss_bg_up"].length;
			cbb.GetComponent<Animation>()["boss_bg_up"].speed = -1;
		}
		cob.GetComponent<Animation>().Play("boss_cameraup");
		cbb.GetComponent<Animation>().Play("boss_bg_up");
	}
	
	/// <summary>
	/// Opens the miss screen. oneT is the number of plates to lay out, copied from the template
	/// named "onigiri" plus twoT. wrongAnswer passes the multiplier and the table.
	/// </summary>
	public virtual IEnumerator setMiss(int oneT, int twoT) {
		// Resets the on-screen counter to 0 before the plates are tapped.
		onigiriCno = 0;
		StartCoroutine_Auto(onigiriC(0));
		cn1.GetComponent<Animation>().Play("cn_hide");
		cn2.GetComponent<Animation>().Play("cn_hide");
		cn3.GetComponent<Animation>().Play("cn_hide");
		yield return new WaitForSeconds(0.4f);
		audioSE.playSE("game_help");
		Vector3 missPos = GameObject.Find("miss").transform.localPosition;
		missPos.x = 0;
		GameObject.Find("miss").transform.localPosition = missPos;
		tTarget_game.enableClick = true;
		if (bossBool != 6) {
			StartCoroutine_Auto(((chara_script) GameObject.Find("kazu").GetComponent(typeof(chara_script))).changePose("default"));
		}
		
		for (var i = 1; i < (oneT + 1); i++) {
			// Plates are named onigiriC1..onigiriCn, and their layout depends on both their total
			// count and their order.
			GameObject onigiriPlate = ((GameObject) GameObject.Instantiate(GameObject.Find(("onigiri" + (twoT))), new Vector3(0, 0, 0), Quaternion.identity));
			onigiriPlate.transform.parent = GameObject.Find("miss_set").transform;
			onigiriPlate.name = ("onigiriC" + (i));
			float[] platePos = placePlate(oneT, i);
			onigiriPlate.transform.localPosition = new Vector3(platePos[0], platePos[1], 0);
		}
	}
	
	/// <summary>
	/// Hand-tuned layouts for 1 to 9 plates, with rows in a zigzag from five plates up; for
	/// example, count 3, order 1 gives (-3, 0). Any count outside 1..9, or an order above the
	/// count, gives (0, 0).
	/// </summary>
	public virtual float[] placePlate(int plateNum, int plateOrder) {
		float posX = 0;
		float posY = 0;
		int count = plateNum;
		if (count == 1) {
			posX = 0;
			posY = 0;
		} else if (count == 2) {
			int order = plateOrder;
			if (order == 1) {
				posX = -2;
				posY = 0;
			} else if (order == 2) {
				posX = 2;
				posY = 0;
			}
		} else if (count == 3) {
			int order = plateOrder;
			if (order == 1) {
				posX = -3;
				posY = 0;
			} else if (order == 2) {
				posX = 0;
				posY = 0;
			} else if (order == 3) {
				posX = 3;
				posY = 0;
			}
		} else if (count == 4) {
			int order = plateOrder;
			if (order == 1) {
				posX = -5.2f;
				posY = -0.2f;
			} else if (order == 2) {
				posX = -1.8f;
				posY = -0.2f;
			} else if (order == 3) {
				posX = 1.8f;
				posY = -0.2f;
			} else if (order == 4) {
				posX = 5.2f;
				posY = -0.2f;
			}
		} else if (count == 5) {
			int order = plateOrder;
			if (order == 1) {
				posX = -5.5f;
				posY = -0.5f;
			} else if (order == 2) {
				posX = -2.7f;
				posY = 1;
			} else if (order == 3) {
				posX = 0;
				posY = -0.5f;
			} else if (order == 4) {
				posX = 2.7f;
				posY = 1;
			} else if (order == 5) {
				posX = 5.5f;
				posY = -0.5f;
			}
		} else if (count == 6) {
			int order = plateOrder;
			if (order == 1) {
				posX = -5.8f;
				posY = -0.7f;
			} else if (order == 2) {
				posX = -3.48f;
				posY = 0.85f;
			} else if (order == 3) {
				posX = -1.16f;
				posY = -0.7f;
			} else if (order == 4) {
				posX = 1.16f;
				posY = 0.85f;
			} else if (order == 5) {
				posX = 3.48f;
				posY = -0.7f;
			} else if (order == 6) {
				posX = 5.8f;
				posY = 0.85f;
			}
		} else if (count == 7) {
			int order = plateOrder;
			if (order == 1) {
				posX = -5.7f;
				posY = -0.4f;
			} else if (order == 2) {
				posX = -3.8f;
				posY = 1.6f;
			} else if (order == 3) {
				posX = -1.9f;
				posY = -0.4f;
			} else if (order == 4) {
				posX = 0;
				posY = 1.6f;
			} else if (order == 5) {
				posX = 1.9f;
				posY = -0.4f;
			} else if (order == 6) {
				posX = 3.8f;
				posY = 1.6f;
			} else if (order == 7) {
				posX = 5.7f;
				posY = -0.4f;
			}
		} else if (count == 8) {
			int order = plateOrder;
			if (order == 1) {
				posX = -5.74f;
				posY = -0.6f;
			} else if (order == 2) {
				posX = -4.1f;
				posY = 1.4f;
			} else if (order == 3) {
				posX = -2.46f;
				posY = -0.6f;
			} else if (order == 4) {
				posX = -0.82f;
				posY = 1.4f;
			} else if (order == 5) {
				posX = 0.82f;
				posY = -0.6f;
			} else if (order == 6) {
				posX = 2.46f;
				posY = 1.4f;
			} else if (order == 7) {
				posX = 4.1f;
				posY = -0.6f;
			} else if (order == 8) {
				posX = 5.74f;
				posY = 1.4f;
			}
		} else if (count == 9) {
			int order = plateOrder;
			if (order == 1) {
				posX = -5.7f;
				posY = -0.6f;
			} else if (order == 2) {
				posX = -4.275f;
				posY = 1.4f;
			} else if (order == 3) {
				posX = -2.85f;
				posY = -0.6f;
			} else if (order == 4) {
				posX = -1.425f;
				posY = 1.4f;
			} else if (order == 5) {
				posX = 0;
				posY = -0.6f;
			} else if (order == 6) {
				posX = 1.425f;
				posY = 1.4f;
			} else if (order == 7) {
				posX = 2.85f;
				posY = -0.6f;
			} else if (order == 8) {
				posX = 4.275f;
				posY = 1.4f;
			} else if (order == 9) {
				posX = 5.7f;
				posY = -0.6f;
			}
		}
		return (new float[] {posX, posY});
	}
	
	/// <summary>
	/// Removes one tapped plate and adds danNum to the counter. The counter therefore ends at
	/// multiplier times table: 4 plates on table 3 count 3, 6, 9, 12.
	/// </summary>
	public virtual IEnumerator onigiri(GameObject obj) {
		GameObject oniPar = ((GameObject) GameObject.Instantiate(GameObject.Find("ParticleOnigiri"), new Vector3(0, 0, 0), Quaternion.identity));
		oniPar.transform.position = obj.transform.position;
		(oniPar.GetComponent(typeof(ParticleSystem)) as ParticleSystem).GetComponent<Renderer>().sortingOrder = 100;
		UnityEngine.Object.Destroy(obj);
		// The particle burst shows as many particles as the table number.
		oniPar.GetComponent<ParticleSystem>().maxParticles = danNum;
		oniPar.GetComponent<ParticleSystem>().Play();
		yield return StartCoroutine_Auto(onigiriC(danNum));
		onigiriCount--;
		// After the last plate, the missed question still lights its orb and advances qNum, since
		// wrongAnswer only sent it the off trigger.
		if (onigiriCount == 0) {
			lightOrb();
			GameObject.Find("but_quit_ani").GetComponent<Animation>().Play("but_footer_in");
		}
		// The particle copy is destroyed once its system's duration has passed.
		UnityEngine.Object.Destroy(oniPar, (oniPar.GetComponent(typeof(ParticleSystem)) as ParticleSystem).duration);
	}
	
	/// <summary>
	/// Hides the miss panel, returns to the game phase and asks the next question after the footer
	/// animation.
	/// </summary>
	public virtual IEnumerator missEnd() {
		Vector3 missPos = GameObject.Find("miss").transform.localPosition;
		missPos.x = 100;
		GameObject.Find("miss").transform.localPosition = missPos;
		tTarget_game.stagePhase = "game";
		GameObject.Find("but_quit_ani").GetComponent<Animation>().Play("but_footer_out");
		yield return new WaitForSeconds(0.4f);
		nextQuestion();
	}
	
	/// <summary>
	/// Counts up from the previous total to the new one inclusive, showing each value for 0.05 s.
	/// With oNum 0 it just shows the current total once, which is how setMiss clears the display.
	/// </summary>
	public virtual IEnumerator onigiriC(int oNum) {
		int originalCount = onigiriCno;
		int newCount = (onigiriCno + oNum);
		onigiriCno = newCount;
		for (var i = originalCount; i < (newCount + 1); i++) {
			// Splits the value into digits: 47 gives ones 7 and tens 4. Values of 100 or more show
			// only their last two digits.
			int ones = i % 10;
			int tens = ((i % 100) - ones) / 10;
			((SpriteRenderer) GameObject.Find("missN_1").GetComponent(typeof(SpriteRenderer))).sprite = numSprite[ones];
			((SpriteRenderer) GameObject.Find("missN_2").GetComponent(typeof(SpriteRenderer))).sprite = numSprite[tens];
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	public virtual IEnumerator correctAnswer(int chosenNum) {
		correctCount++;
		((flurryEvent) GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent("CountCorrect");
		// Updates the per-table correct count in memory and in PlayerPrefs straight away.
		tokui++;
		PlayerPrefs.SetInt((((selectKiroku.ToString()) + "_tokuiDan") + (danNum.ToString())), tokui);
		if (bossBool == 9) {
			GameObject.Find("bossPosition").GetComponent<Animation>().Play("boss_mugen_out");
		}
		
		// The door sequence lights the orb and advances qNum before nextQuestion checks for the
		// end of the stage.
		yield return StartCoroutine_Auto(doorAnimation(chosenNum));
		// The boss mode door sequence already includes its own waits, so the extra pause is
		// skipped there.
		if (bossBool != 6) {
			yield return new WaitForSeconds(0.8f);
		}
		
		nextQuestion();
	}
	
	/// <summary>
	/// Must run exactly once per question: it lights orb qNum and then advances qNum, which
	/// nextQuestion compares with tNum.
	/// </summary>
	public virtual void lightOrb() {
		orbOn(qNum);
		qNum++;
	}
	
	public virtual IEnumerator doorAnimation(int chosenNum) {
		GameObject cDoor = doorChosen(chosenNum, bossBool);
		if ((bossBool == 0) || (bossBool == 3)) {
			// Random.Range(0, 15) yields 0..14, so the hidden character appears on about one
			// correct answer in fifteen, and only in modes 0 and 3.
			int rShow = UnityEngine.Random.Range(0, 15);
			if (rShow == 5) {
				kakureChara(chosenNum);
			}
		}
		
		blowupDoor(cDoor, GameObject.Find("ParticleSmoke"));
		cn1.GetComponent<Animation>().Play("cn_hide");
		cn2.GetComponent<Animation>().Play("cn_hide");
		cn3.GetComponent<Animation>().Play("cn_hide");
		lightOrb();
		if (bossBool == 6) {
			bossAnimation(false);
		}
		
		yield return new WaitForSeconds(0.4f);
		audioSE.playSE("game_correct");
		audioSE.playSE("game_blowup");
		GameObject pDoorSmoke = GameObject.Find("ParticleDoorSmoke");
		// Modes 0, 3 and 9 bring the chosen door back to x 0, replay its close animation and puff
		// smoke at its x position.
		if (bossBool == 0) {
			Vector3 doorPos = cDoor.transform.localPosition;
			doorPos.x = 0;
			cDoor.transform.localPosition = doorPos;
			cDoor.GetComponent<Animation>().Play("door_close");
			yield return new WaitForSeconds(0.1f);
			Vector3 smokePos = pDoorSmoke.transform.position;
			smokePos.x = cDoor.transform.position.x;
			pDoorSmoke.transform.position = smokePos;
			pDoorSmoke.GetComponent<ParticleSystem>().Play();
			yield return new WaitForSeconds(0.4f);
		} else if (bossBool == 3) {
			Vector3 doorPos = cDoor.transform.localPosition;
			doorPos.x = 0;
			cDoor.transform.localPosition = doorPos;
			cDoor.GetComponent<Animation>().Play("door_close");
			yield return new WaitForSeconds(0.1f);
			Vector3 smokePos = pDoorSmoke.transform.position;
			smokePos.x = cDoor.transform.position.x;
			pDoorSmoke.transform.position = smokePos;
			pDoorSmoke.GetComponent<ParticleSystem>().Play();
			yield return new WaitForSeconds(0.4f);
		} else if (bossBool == 6) {
			GameObject m1 = GameObject.Find("door_makimono_1");
			GameObject m2 = GameObject.Find("door_makimono_2");
			GameObject m3 = GameObject.Find("door_makimono_3");
			yield return new WaitForSeconds(0.2f);
			if (chosenNum == 1) {
				blowupDoor(m2, GameObject.Find("ParticleSmoke2"));
				blowupDoor(m3, GameObject.Find("ParticleSmoke3"));
			} else if (chosenNum == 2) {
				blowupDoor(m1, pDoorSmoke);
				blowupDoor(m3, GameObject.Find("ParticleSmoke3"));
			} else if (chosenNum == 3) {
				blowupDoor(m1, pDoorSmoke);
				blowupDoor(m2, GameObject.Find("ParticleSmoke2"));
			}
			
			yield return new WaitForSeconds(0.5f);
			Vector3 m1Pos = m1.transform.localPosition;
			m1Pos.x = 0;
			m1.transform.localPosition = m1Pos;
			Vector3 m2Pos = m2.transform.localPosition;
			m2Pos.x = 0;
			m2.transform.localPosition = m2Pos;
			Vector3 m3Pos = m3.transform.localPosition;
			m3Pos.x = 0;
			m3.transform.localPosition = m3Pos;
			(m1.GetComponent(typeof(Animator)) as Animator).SetTrigger("open");
			(m2.GetComponent(typeof(Animator)) as Animator).SetTrigger("open");
			(m3.GetComponent(typeof(Animator)) as Animator).SetTrigger("open");
		} else if (bossBool == 9) {
			Vector3 doorPos = cDoor.transform.localPosition;
			doorPos.x = 0;
			cDoor.transform.localPosition = doorPos;
			cDoor.GetComponent<Animation>().Play("door_close");
			yield return new WaitForSeconds(0.1f);
			Vector3 smokePos = pDoorSmoke.transform.position;
			smokePos.x = cDoor.transform.position.x;
			pDoorSmoke.transform.position = smokePos;
			pDoorSmoke.GetComponent<ParticleSystem>().Play();
			yield return new WaitForSeconds(0.4f);
		}
		
		// The hidden character is parked at x 100 after every answer, whether or not it was shown.
		Vector3 charaPos = GameObject.Find("rChara2").transform.localPosition;
		charaPos.x = 100;
		GameObject.Find("rChara2").transform.localPosition = charaPos;
	}
	
	/// <summary>
	/// Picks one of seven sprites and places the character at anchor p1, p2 or p3 behind the chosen
	/// door.
	/// </summary>
	public virtual void kakureChara(int behindDoor) {
		GameObject tK = GameObject.Find("rChara2");
		int pos = UnityEngine.Random.Range(0, 7);
		((SpriteRenderer) tK.GetComponent(typeof(SpriteRenderer))).sprite = kakureSprite[pos];
		if (behindDoor == 1) {
			tK.transform.parent = GameObject.Find("p1").transform;
			tK.transform.localPosition = new Vector3(0, 0, 0);
		} else if (behindDoor == 2) {
			tK.transform.parent = GameObject.Find("p2").transform;
			tK.transform.localPosition = new Vector3(0, 0, 0);
		} else if (behindDoor == 3) {
			tK.transform.parent = GameObject.Find("p3").transform;
			tK.transform.localPosition = new Vector3(0, 0, 0);
		}
	}
	
	/// <summary>
	/// Returns the scroll door in boss mode and the numbered door in the other modes. Any other
	/// choice or mode returns null.
	/// </summary>
	public virtual GameObject doorChosen(int cNum, int bossBool) {
		GameObject cDoor = null;
		if (cNum == 1) {
			if (bossBool == 0) {
				cDoor = GameObject.Find("chosen1");
			} else if (bossBool == 3) {
				cDoor = GameObject.Find("chosen1");
			} else if (bossBool == 6) {
				cDoor = GameObject.Find("door_makimono_1");
			} else if (bossBool == 9) {
				cDoor = GameObject.Find("chosen1");
			}
		} else if (cNum == 2) {
			if (bossBool == 0) {
				cDoor = GameObject.Find("chosen2");
			} else if (bossBool == 3) {
				cDoor = GameObject.Find("chosen2");
			} else if (bossBool == 6) {
				cDoor = GameObject.Find("door_makimono_2");
			} else if (bossBool == 9) {
				cDoor = GameObject.Find("chosen2");
			}
		} else if (cNum == 3) {
			if (bossBool == 0) {
				cDoor = GameObject.Find("chosen3");
			} else if (bossBool == 3) {
				cDoor = GameObject.Find("chosen3");
			} else if (bossBool == 6) {
				cDoor = GameObject.Find("door_makimono_3");
			} else if (bossBool == 9) {
				cDoor = GameObject.Find("chosen3");
			}
		}
		return cDoor;
	}
	
	public virtual IEnumerator wrongAnswer() {
		wrongCount++;
		((flurryEvent) GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent("CountMiss");
		nigate++;
		PlayerPrefs.SetInt((((selectKiroku.ToString()) + "_nigateDan") + (danNum.ToString())), nigate);
		Debug.Log(currentQuestion);
		// With unlimited lives (99) nothing is erased. Otherwise the icon numbered missCount is
		// removed before the count drops.
		if (missCount != 99) {
			zankiErase(missCount);
			missCount--;
		}
		
		GameObject.Find("Main Camera").GetComponent<Animation>().Play("camera_fail");
		yield return new WaitForSeconds(0.2f);
		// Turns off the current orb; qNum does not advance until the miss screen is cleared.
		orbOff(qNum);
		// No lives left ends the stage. Otherwise the miss screen is set up with one plate per
		// unit of the multiplier.
		if (missCount < 1) {
			tTarget_game.stagePhase = "fin";
			yield return new WaitForSeconds(0.5f);
			StartCoroutine_Auto(failStage());
		} else {
			tTarget_game.stagePhase = "miss";
			yield return new WaitForSeconds(0.2f);
			onigiriCount = secNum;
			StartCoroutine_Auto(setMiss(secNum, danNum));
		}
	}
	
	public virtual IEnumerator createQuestion(int danN, bool randQ, int qFrom, int qTo) {
		int multiplier;
		// Retries until the multiplier differs from the previous one, for example drawing 1..5
		// again after a 3 has just been asked.
		if (randQ) {
			multiplier = UnityEngine.Random.Range(qFrom, (qTo + 1));
			while (multiplier == qBefore) {
				multiplier = UnityEngine.Random.Range(qFrom, (qTo + 1));
			}
		} else {
			// Ordered stages ask multiplier 1 on question 1, 2 on question 2, and so on up to
			// tNum.
			multiplier = qNum;
		}
		
		qBefore = multiplier;
		secNum = multiplier;
		// Choices are built before the display changes. currentQuestion is written to the log when
		// an answer is wrong.
		int[] ccN = createChosenNum(danN, (danN * multiplier));
		changeQuestion(danN, multiplier);
		currentQuestion = ((("miss" + (danN.ToString())) + "x") + (multiplier.ToString()));
		if (bossBool == 6) {
			bossAnimation(true);
		}
		
		yield return new WaitForSeconds(0.5f);
		// Input is enabled only after the 0.5 s delay, once the question is in place.
		tTarget_game.enableClick = true;
		StartCoroutine_Auto(changeChosen(ccN[0], ccN[1], ccN[2]));
	}
	
	/// <summary>
	/// Builds three consecutive multiples of danN with the answer first, second or third in the
	/// run, then shuffles them into slots. With table 3, multiplier 4 and kakureP 2, the run is 12,
	/// 15, 18 and rightChoice is 1.
	/// </summary>
	public virtual int[] createChosenNum(int danN, int answerNum) {
		int kakureP = UnityEngine.Random.Range(1, 4);
		// Integer division recovers the multiplier. For 1 and 9 the answer is always the middle
		// value: table 3 gives 0, 3, 6 and 24, 27, 30.
		if (((answerNum / danN) == 1) || ((answerNum / danN) == 9)) {
			kakureP = 1;
		}
		
		int first;
		int second;
		int third;
		if (kakureP == 1) {
			first = (answerNum - danN);
			second = answerNum;
			third = (answerNum + danN);
			rightChoice = 2;
		} else if (kakureP == 2) {
			first = answerNum;
			second = (answerNum + danN);
			third = (answerNum + (danN * 2));
			rightChoice = 1;
		} else {
			first = (answerNum - (danN * 2));
			second = (answerNum - danN);
			third = answerNum;
			rightChoice = 3;
		}
		
		int choice1 = 0;
		int choice2 = 0;
		int choice3 = 0;
		// Range(1, 7) picks one of the six orderings, and each branch moves rightChoice along with
		// the answer. In order 4 (second, third, first), a correct first value ends up in slot 3.
		int order = UnityEngine.Random.Range(1, 7);
		if (order == 1) {
			choice1 = first;
			choice2 = second;
			choice3 = third;
		} else if (order == 2) {
			choice1 = first;
			choice2 = third;
			choice3 = second;
			if (rightChoice == 2) {
				rightChoice = 3;
			} else if (rightChoice == 3) {
				rightChoice = 2;
			}
		} else if (order == 3) {
			choice1 = second;
			choice2 = first;
			choice3 = third;
			if (rightChoice == 1) {
				rightChoice = 2;
			} else if (rightChoice == 2) {
				rightChoice = 1;
			}
		} else if (order == 4) {
			choice1 = second;
			choice2 = third;
			choice3 = first;
			if (rightChoice == 1) {
				rightChoice = 3;
			} else if (rightChoice == 2) {
				rightChoice = 1;
			} else if (rightChoice == 3) {
				rightChoice = 2;
			}
		} else if (order == 5) {
			choice1 = third;
			choice2 = first;
			choice3 = second;
			if (rightChoice == 1) {
				rightChoice = 2;
			} else if (rightChoice == 2) {
				rightChoice = 3;
			} else if (rightChoice == 3) {
				rightChoice = 1;
			}
		} else if (order == 6) {
			choice1 = third;
			choice2 = second;
			choice3 = first;
			if (rightChoice == 1) {
				rightChoice = 3;
			} else if (rightChoice == 3) {
				rightChoice = 1;
			}
		}
		return (new int[] {choice1, choice2, choice3});
	}
	
	/// <summary>
	/// q1 and q2 index the digit sprites directly, so both must be 0 to 9; tables and multipliers
	/// here are 1 to 9.
	/// </summary>
	public virtual void changeQuestion(int q1, int q2) {
		audioSE.playSE("game_question");
		qAni.GetComponent<Animation>().Play("q_show");
		// In endless mode the current table's boss, parked by mugenBoss, is moved into view as the
		// question appears.
		if (bossBool == 9) {
			GameObject.Find(("boss" + (q1))).transform.localPosition = new Vector3(0, 0, 0);
			GameObject.Find("bossPosition").GetComponent<Animation>().Play("boss_mugen_in");
		}
		
		((SpriteRenderer) GameObject.Find("numbers_1").GetComponent(typeof(SpriteRenderer))).sprite = numSprite[q1];
		((SpriteRenderer) GameObject.Find("numbers_2").GetComponent(typeof(SpriteRenderer))).sprite = numSprite[q2];
	}
	
	public virtual IEnumerator changeChosen(int c1, int c2, int c3) {
		// Publishes the three values in their slot order, matching rightChoice.
		valueAnswer1 = c1;
		valueAnswer2 = c2;
		valueAnswer3 = c3;
		cn1.GetComponent<Animation>().Play("cn_show");
		cn2.GetComponent<Animation>().Play("cn_show");
		cn3.GetComponent<Animation>().Play("cn_show");
		((SpriteRenderer) cn1.GetComponent(typeof(SpriteRenderer))).sprite = choSprite[c1];
		((SpriteRenderer) cn2.GetComponent(typeof(SpriteRenderer))).sprite = choSprite[c2];
		((SpriteRenderer) cn3.GetComponent(typeof(SpriteRenderer))).sprite = choSprite[c3];
		// The floating loop starts after the show animation has had 0.2 s to play.
		yield return new WaitForSeconds(0.2f);
		cn1.GetComponent<Animation>().Play("float_small");
		cn2.GetComponent<Animation>().Play("float_small");
		cn3.GetComponent<Animation>().Play("float_small");
	}
}
