/*
 * Builds a card collection screen: Start reads the selected "selectKiroku" value, asks the scene's
 * card component how many cards each id range holds, and instantiates one object per id under
 * CardRoot. Each object is the card's own prefab or a back prefab, and cards with value 1 get a
 * "new" badge whose total is saved to PlayerPrefs. cardAnimation and cardReturn are coroutines
 * that enlarge a card into a detail view and put it back. cardReturn uses the id and position that
 * cardAnimation saved, so it must run after it. The static enableScroll and shousaiScr flags are
 * cleared and set while a card is open and restored on return.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class collectionScript : MonoBehaviour
{
	public Sprite[] rareSprite = new Sprite[4];
	/// <summary>
	/// Read from PlayerPrefs in Start, where a missing key gives 0. It prefixes the per-card and
	/// new-count keys and is passed to cardValue.
	/// </summary>
	int selectKiroku;
	/// <summary>
	/// Id and truncated local position of the opened card, saved by cardAnimation so that
	/// cardReturn can restore it.
	/// </summary>
	int selectCardNum;
	int selectCardX;
	int selectCardY;
	/// <summary>
	/// Next 1-based layout slot, advanced once per loaded card.
	/// </summary>
	int cardListNum;
	/// <summary>
	/// Count of value-1 cards still showing a badge. It grows while loading and shrinks when such a
	/// card is opened.
	/// </summary>
	int newIconCount;
	gameSE audioScript;

	[NonSerialized]
	public static bool enableScroll;
	[NonSerialized]
	public static bool shousaiScr;
	bool CardOpenFlg;

	public virtual void Start()
	{
		cardListNum = 1;
		enableScroll = true;
		shousaiScr = false;
		CardOpenFlg = false;
		selectKiroku = PlayerPrefs.GetInt("selectKiroku");
		audioScript = (gameSE)GameObject.Find("SoundClip").GetComponent(typeof(gameSE));
		callCard();
	}

	public virtual void callCard()
	{
		// cardTArray[0..4] are counts for ids starting at 1, 301, 501, 601 and 701. For example,
		// cardTArray[1] = 3 loads ids 301 to 303. The loop order sets the layout order.
		int[] cardTArray = ((card)GameObject.Find("cardScript").GetComponent(typeof(card))).cardTNum();
		for (int i = 1; i < cardTArray[0] + 1; i++)
		{
			loadCard(i);
		}
		for (int i = 301; i < cardTArray[1] + 301; i++)
		{
			loadCard(i);
		}
		for (int i = 501; i < cardTArray[2] + 501; i++)
		{
			loadCard(i);
		}
		for (int i = 601; i < cardTArray[3] + 601; i++)
		{
			loadCard(i);
		}
		for (int i = 701; i < cardTArray[4] + 701; i++)
		{
			loadCard(i);
		}
	}

	public virtual void loadCard(int cardNum)
	{
		int cardValue = ((card)GameObject.Find("cardScript").GetComponent(typeof(card))).cardValue(selectKiroku, cardNum);
		GameObject cardLoad = null;
		// A positive value shows the card's own prefab. Otherwise the back depends on the id
		// range: below 300 uses B1, 301 to 499 uses B2, 501 to 599 uses B3, and above 600 uses B4.
		if (cardValue > 0)
		{
			cardLoad = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("card/card" + cardNum));
		}
		else
		{
			if (cardNum < 300)
			{
				cardLoad = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("card/cardB1"));
			}
			else
			{
				if (cardNum > 300 && cardNum < 500)
				{
					cardLoad = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("card/cardB2"));
				}
				else
				{
					if (cardNum > 500 && cardNum < 600)
					{
						cardLoad = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("card/cardB3"));
					}
					else
					{
						if (cardNum > 600)
						{
							cardLoad = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("card/cardB4"));
						}
					}
				}
			}
		}
		cardLoad.transform.parent = GameObject.Find("CardRoot").transform;
		// This name is how cardAnimation and cardReturn find the object again.
		cardLoad.name = "card" + cardNum;
		cardLoad.transform.localScale = new Vector3(1f, 1f, 1f);
		cardLoad.transform.localPosition = layoutCardPos(cardListNum);
		cardListNum++;
		// Value 1 marks a new card. cardAnimation rewrites it to 2 once viewed.
		if (cardValue == 1)
		{
			newIconCount++;
			Transform newIcon = (Transform)UnityEngine.Object.Instantiate(GameObject.Find("cNew").transform, new Vector3(0, 0, 0), Quaternion.identity);
			newIcon.name = "newIcon" + cardNum;
			newIcon.transform.parent = cardLoad.transform;
			newIcon.transform.localPosition = new Vector3(-2.15f, 4.5f, 0);
		}
		// Written after every card, so after callCard finishes it holds the full count.
		PlayerPrefs.SetInt(selectKiroku + "_ownNewCard", newIconCount);
	}

	public virtual Vector3 layoutCardPos(int cardNum)
	{
		float cX;
		float cY;
		// Odd slots form the top row and even slots the row 10 below. Slots 1, 2, 3 and 4 map to
		// (0,0), (0,-10), (7,0) and (7,-10).
		if (cardNum % 2 == 0)
		{
			cX = (cardNum - 2) / 2 * 7;
			cY = -10;
		}
		else
		{
			cX = (cardNum - 1) / 2 * 7;
			cY = 0;
		}
		return new Vector3(cX, cY, 0);
	}

	public virtual IEnumerator cardAnimation(int cardNum)
	{
		int cV = ((card)GameObject.Find("cardScript").GetComponent(typeof(card))).cardValue(selectKiroku, cardNum);
		// Opening a new card removes its badge, stores 2 and updates the saved count.
		if (cV == 1)
		{
			UnityEngine.Object.Destroy(GameObject.Find("newIcon" + cardNum));
			PlayerPrefs.SetInt(selectKiroku + "_card" + cardNum, 2);
			newIconCount--;
			PlayerPrefs.SetInt(selectKiroku + "_ownNewCard", newIconCount);
		}
		enableScroll = false;
		shousaiScr = true;
		audioScript.playSE("coll_jump");
		((SpriteRenderer)GameObject.Find("c" + cardNum).GetComponent(typeof(SpriteRenderer))).sortingOrder = 10;
		cardJump(cardNum, true);
		yield return new WaitForSeconds(0.6f);
        GameObject selectCard = GameObject.Find("card" + cardNum);
		selectCardNum = cardNum;
		// Layout positions are whole numbers, so the int cast keeps them.
		selectCardX = (int)selectCard.transform.localPosition.x;
		selectCardY = (int)selectCard.transform.localPosition.y;
		Vector3 pos = selectCard.transform.position;
		// X is set in world space relative to the camera, while y and z are then set locally.
		pos.x = GameObject.Find("Main Camera").transform.position.x - 2.2f;
		selectCard.transform.position = pos;
		Vector3 posL = selectCard.transform.localPosition;
		posL.y = -5;
		selectCard.transform.localPosition = posL;
		Vector3 posE = selectCard.transform.localPosition;
		posE.z = -2.5f;
		selectCard.transform.localPosition = posE;
		selectCard.transform.localScale = new Vector3(1.6f, 1.6f, 1);
		// Cards with ids above 500 bring the KIRAKIRA particles into view. cardReturn moves them
		// out to x 100.
		if (cardNum > 500)
		{
			GameObject kira = GameObject.Find("KIRAKIRA");
			((ParticleSystem)kira.GetComponent(typeof(ParticleSystem))).GetComponent<Renderer>().sortingOrder = 100;
			Vector3 kL = kira.transform.localPosition;
			kL.x = -2.24f;
			kira.transform.localPosition = kL;
		}
		audioScript.playSE("coll_drop");
		// The cover shadow is brought in at x -3 and sent back to 100 by cardReturn.
		Vector3 shadowL = GameObject.Find("coverShadow").transform.localPosition;
		shadowL.x = -3;
		GameObject.Find("coverShadow").transform.localPosition = shadowL;
		cardJump(cardNum, false);
		yield return new WaitForSeconds(0.1f);
		GameObject expObj = GameObject.Find("expAni");
		// Plays forward from the start. cardReturn plays the same clip backward from its end.
		expObj.GetComponent<Animation>()["collection_exp"].time = 0;
		expObj.GetComponent<Animation>()["collection_exp"].speed = 1;
		expObj.GetComponent<Animation>().Play("collection_exp");
		CardOpenFlg = true;
	}

	public virtual IEnumerator cardReturn()
	{
		GameObject.Find("but_ok").GetComponent<Animation>().Play("click");
		yield return new WaitForSeconds(0.3f);
		Vector3 shadowL = GameObject.Find("coverShadow").transform.localPosition;
		shadowL.x = 100;
		GameObject.Find("coverShadow").transform.localPosition = shadowL;
		audioScript.playSE("coll_jump");
		cardJump(selectCardNum, true);
		GameObject expObj = GameObject.Find("expAni");
		expObj.GetComponent<Animation>()["collection_exp"].time = expObj.GetComponent<Animation>()["collection_exp"].length;
		expObj.GetComponent<Animation>()["collection_exp"].speed = -1;
		expObj.GetComponent<Animation>().Play("collection_exp");
		Vector3 kL = GameObject.Find("KIRAKIRA").transform.localPosition;
		kL.x = 100;
		GameObject.Find("KIRAKIRA").transform.localPosition = kL;
		yield return new WaitForSeconds(0.6f);
		UnityEngine.Object.Destroy(GameObject.Find("expCard"));
        GameObject selectCard = GameObject.Find("card" + selectCardNum);
		Vector3 pos = selectCard.transform.localPosition;
		// Restores the slot position saved when the card was opened.
		pos.x = selectCardX;
		selectCard.transform.localPosition = pos;
		Vector3 posL = selectCard.transform.localPosition;
		posL.y = selectCardY;
		selectCard.transform.localPosition = posL;
		Vector3 posE = selectCard.transform.localPosition;
		posE.z = 0;
		selectCard.transform.localPosition = posE;
		selectCard.transform.localScale = new Vector3(1, 1, 1);
		cardJump(selectCardNum, false);
		((SpriteRenderer)GameObject.Find("c" + selectCardNum).GetComponent(typeof(SpriteRenderer))).sortingOrder = 0;
		enableScroll = true;
		shousaiScr = false;
		CardOpenFlg = false;
	}

	/// <summary>
	/// When inOut is true, card_jumpUp plays forward from time 0. When false, it plays in reverse
	/// from its length, undoing the jump.
	/// </summary>
	public virtual void cardJump(int cardNum, bool inOut)
	{
		GameObject card = GameObject.Find("c" + cardNum);
		if (inOut)
		{
			card.GetComponent<Animation>()["card_jumpUp"].time = 0;
			card.GetComponent<Animation>()["card_jumpUp"].speed = 1;
		}
		else
		{
			card.GetComponent<Animation>()["card_jumpUp"].time = card.GetComponent<Animation>()["card_jumpUp"].length;
			card.GetComponent<Animation>()["card_jumpUp"].speed = -1;
		}
		card.GetComponent<Animation>().Play("card_jumpUp");
	}

	/// <summary>
	/// Returns true only between the end of cardAnimation and the end of cardReturn.
	/// </summary>
	public virtual bool GetCardOpenFlg()
	{
		return CardOpenFlg;
	}
}
