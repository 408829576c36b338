/*
 * Runs a treasure chest reveal: the chest hops with a sound on start and every jumpInterval
 * seconds until it is opened. openChest, run as a coroutine, takes the card number from the stored
 * bossCard or from the card component, ranks it, instantiates its prefab, plays the matching open
 * sequence and saves the card. tOpened, set first, stops the hops; openBoxAnimationFlg turns true
 * only when the sequence ends, for polling through GetOpenBoxAnimationFlg.
 */
using UnityEngine;

using System;

using System.Collections;



[Serializable]

public class treasureScript : MonoBehaviour

{

	public Sprite treasureSprite;

	public Sprite treasureRareSprite;

	public Sprite treasureRareOpenSprite;

	public Sprite[] rareSprite = new Sprite[4];

	private int selectKiroku;

	private gameSE audioScript;

	private bool tOpened;

	private bool genteiRare;

	private bool openBoxAnimationFlg;

	/// <summary>
	/// nextJump is the Time.time after which the next hop fires; after each hop it moves
	/// jumpInterval ahead.
	/// </summary>
	private float jumpInterval = 1.5f;

	private float nextJump = 2f;

	public virtual void Start()

	{

		selectKiroku = PlayerPrefs.GetInt("selectKiroku");

		audioScript = (gameSE)GameObject.Find("SoundClip").GetComponent(typeof(gameSE));

		GameObject.Find("ParticleTwinkle").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 10;

		checkGenteiRare();

		startJump();

		openBoxAnimationFlg = false;

	}

	public virtual void Update()

	{

		// With Time.time starting at 0, hops follow just after 2 seconds, then near 3.5, 5 and so
		// on.
		if (!tOpened && !(Time.time <= nextJump))

		{

			nextJump = Time.time + jumpInterval;

			startJump();

		}

	}

	public virtual void checkGenteiRare()

	{

		int bossCard = PlayerPrefs.GetInt("bossCard");

		// A bossCard above 600 swaps the closed chest to treasureRareSprite and, through
		// genteiRare, later selects treasureRareOpenSprite; 650 does this, 600 does not.
		if (bossCard > 600)

		{

			genteiRare = true;

			((SpriteRenderer)GameObject.Find("chest_closed").GetComponent(typeof(SpriteRenderer))).sprite = treasureRareSprite;

		}

	}

	public virtual void startJump()

	{

		GameObject.Find("chestAnimation").GetComponent<Animation>().Play("chest_here");

		audioScript.playSE("treasure_jump");

	}

	public virtual IEnumerator openChest()

	{

		openBoxAnimationFlg = false;

		tOpened = true;

		bool superRare = false;

		bool Rare = false;

		int bossCard = PlayerPrefs.GetInt("bossCard");

		int cardNo = default(int);

		// A positive bossCard is used directly as the card number; zero or a negative value asks
		// the card component's pickCard.
		if (bossCard > 0) cardNo = bossCard; else cardNo = ((card)GameObject.Find("cardScript").GetComponent(typeof(card))).pickCard();

		// Ranks by number: 520 is superRare, 450 is Rare, 300 is neither.
		if (cardNo > 500) superRare = true; else if (cardNo > 300) Rare = true;

		// Loaded before the animations so the card sits under CardAnimation when placeCard plays
		// card_getS or card_getN.
		loadCard(cardNo);

		if (superRare)

		{

			GameObject.Find("chestAnimation").GetComponent<Animation>().Play("chest_openS");

			// The superRare path waits 2.5 seconds in total, with two bump sounds, before the
			// super sound and effects.
			yield return new WaitForSeconds(0.5f);

			audioScript.playSE("treasure_bump");

			yield return new WaitForSeconds(1);

			audioScript.playSE("treasure_bump");

			yield return new WaitForSeconds(1);

			audioScript.playSE("treasure_super");

			Vector3 kirakiraPosition = GameObject.Find("KIRAKIRA").transform.localPosition;

			// Only x changes, so y and z keep their scene values; the other placements follow this
			// pattern.
			kirakiraPosition.x = 0;

			GameObject.Find("KIRAKIRA").transform.localPosition = kirakiraPosition;

			GameObject.Find("KIRAKIRA").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 10;

			Vector3 cardBG2Position = GameObject.Find("cardBG2").transform.localPosition;

			cardBG2Position.x = 0;

			GameObject.Find("cardBG2").transform.localPosition = cardBG2Position;

		}

		else

		{

			GameObject.Find("chestAnimation").GetComponent<Animation>().Play("chest_openN");

			yield return new WaitForSeconds(0.6f);

			if (Rare)

			{

				Vector3 cardBG1Position = GameObject.Find("cardBG1").transform.localPosition;

				cardBG1Position.x = 0;

				GameObject.Find("cardBG1").transform.localPosition = cardBG1Position;

			}

			audioScript.playSE("treasure_normal");

		}

		if (genteiRare) ((SpriteRenderer)GameObject.Find("chest_closed").GetComponent(typeof(SpriteRenderer))).sprite = treasureRareOpenSprite; else ((SpriteRenderer)GameObject.Find("chest_closed").GetComponent(typeof(SpriteRenderer))).sprite = treasureSprite;

		placeCard(superRare);

		Vector3 shadowPosition = GameObject.Find("coverShadow").transform.position;

		shadowPosition.x = 0;

		GameObject.Find("coverShadow").transform.position = shadowPosition;

		bool newCardSave = ((card)GameObject.Find("cardScript").GetComponent(typeof(card))).saveCard(selectKiroku, cardNo);

		// Only a true saveCard result shows cNew and raises the counter keyed by selectKiroku plus
		// "_ownNewCard", e.g. "2_ownNewCard".
		if (newCardSave)

		{

			Vector3 newMarkPosition = GameObject.Find("cNew").transform.localPosition;

			newMarkPosition.x = -2.52f;

			GameObject.Find("cNew").transform.localPosition = newMarkPosition;

			int newCardCount = PlayerPrefs.GetInt(selectKiroku + "_ownNewCard");

			newCardCount++;

			PlayerPrefs.SetInt(selectKiroku + "_ownNewCard", newCardCount);

		}

		if (superRare)

		{

			yield return new WaitForSeconds(0.15f);

			audioScript.playSE("treasure_sEffect");

		}

		yield return new WaitForSeconds(0.4f);

		returnBut();

		// Set last, after returnBut, so polling code sees true only once every wait has passed.
		openBoxAnimationFlg = true;

	}

	public virtual void loadCard(int cardNo)

	{

		// Loads "card/card" plus the number, so 312 loads "card/card312", then parents the clone
		// under CardAnimation with local position and scale reset.
		GameObject cardAnimation = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("card/card" + cardNo));

		cardAnimation.transform.parent = GameObject.Find("CardAnimation").transform;

		cardAnimation.transform.localPosition = new Vector3(0, 0, 0);

		cardAnimation.transform.localScale = new Vector3(1, 1, 1);

		foreach (Transform t in cardAnimation.transform)

		{

			((SpriteRenderer)t.GetComponent(typeof(SpriteRenderer))).sortingOrder = 1;

		}

	}

	public virtual void placeCard(bool superRare)

	{

		Vector3 rootPosition = GameObject.Find("CardRoot").transform.position;

		rootPosition.x = 0;

		GameObject.Find("CardRoot").transform.position = rootPosition;

		if (superRare) GameObject.Find("CardAnimation").GetComponent<Animation>().Play("card_getS"); else GameObject.Find("CardAnimation").GetComponent<Animation>().Play("card_getN");

		GameObject.Find("ParticleTwinkle").GetComponent<ParticleSystem>().Play();

	}

	public virtual void returnBut()

	{

		GameObject.Find("but_quit_ani").GetComponent<Animation>().Play("but_footer_in");

	}

	public virtual bool GetOpenBoxAnimationFlg()

	{

		return openBoxAnimationFlg;

	}

	public virtual bool GetAnimationBtnPlaying()

	{

		return GameObject.Find("but_quit_ani").GetComponent<Animation>().isPlaying;

	}

}
