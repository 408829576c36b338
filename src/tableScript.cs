/*
 * Fills a multiplication table screen for one dan: the dan number, then nine rows each showing the
 * multiplicand sprite and the product sprite, with a "click" animation replayed on both.
 */
using System;
using UnityEngine;

[System.Serializable]
public class tableScript : MonoBehaviour
{
	public Sprite[] numSprite;
	public Sprite[] answerSprite;
	
	public tableScript ()
	{
		this.numSprite = new Sprite[10];
		this.answerSprite = new Sprite[100];
	}
	
	public virtual void Start ()
	{
		showTable(1);
	}
	
	public virtual void showTable (int tableNum)
	{
		GameObject.Find("danNum").GetComponent<SpriteRenderer>().sprite=numSprite[tableNum];
		for (int i=1; i<10; i++) {
			
			GameObject.Find("fd"+i.ToString()+"ani").GetComponent<Animation>().Play("click");
			
			GameObject.Find("fdnum"+i.ToString()).GetComponent<SpriteRenderer>().sprite=numSprite[tableNum];
			
			GameObject.Find("ad"+i.ToString()+"ani").GetComponent<Animation>().Play("click");
			
			// The product indexes answerSprite directly, so 7×8 uses answerSprite[56]. The
			// 100-slot array covers products up to 81 for dans 1 to 9.
			int answer=tableNum*i;
			GameObject.Find("adnum"+i.ToString()).GetComponent<SpriteRenderer>().sprite=answerSprite[answer];
		}
		
	}
}
