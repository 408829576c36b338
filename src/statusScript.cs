/*
 * Shows the progress screen for the save slot stored under "selectKiroku". Start reads that slot
 * number first, because every PlayerPrefs key read afterwards is prefixed with it. setNumber then
 * shows correct, wrong and total counts as four-digit sprite numbers, scales the progress bar and
 * reward markers from the total, and picks up to three weakest dans from per-dan counters.
 */
using System;
using UnityEngine;

[System.Serializable]
public class statusScript : MonoBehaviour
{
	public Sprite[] numSprite = new Sprite[10];
	public Sprite treasureOpen;
	
	/// <summary>
	/// Save slot number; it builds key prefixes such as "2_correct".
	/// </summary>
	private int selectKiroku;
	
	
	public virtual void Start ()
	{
		selectKiroku=PlayerPrefs.GetInt("selectKiroku");
		setNumber();
	}
	
	/// <summary>
	/// The total is the sum of the stored correct and wrong counts, and it drives both the bar and
	/// the reward thresholds.
	/// </summary>
	public virtual void setNumber ()
	{
		int correct=getValue("correct");
		int wrong=getValue("wrong");
		int total=correct+wrong;
		
		changeNum("c",correct);
		changeNum("w",wrong);
		changeNum("t",total);
		
		statusBar((float)total);
		
		nigateDan();
	}
	
	/// <summary>
	/// Splits score into four decimal digits, with Num0 showing thousands and Num3 showing ones.
	/// For example, 1234 gives dig0=4, dig1=(34-4)/10=3, dig2=(234-3)/100=2 and
	/// dig3=(1234-2)/1000=1. Integer division drops the leftover lower digits, and anything above
	/// 9999 keeps only its last four digits.
	/// </summary>
	public virtual void changeNum (string tO, int score)
	{
		int dig0=score%10;
		int dig1=(score%100-dig0)/10;
		int dig2=(score%1000-dig1)/100;
		int dig3=(score%10000-dig2)/1000;
		GameObject.Find(tO+"Num0").GetComponent<SpriteRenderer>().sprite=numSprite[dig3];
		GameObject.Find(tO+"Num1").GetComponent<SpriteRenderer>().sprite=numSprite[dig2];
		GameObject.Find(tO+"Num2").GetComponent<SpriteRenderer>().sprite=numSprite[dig1];
		GameObject.Find(tO+"Num3").GetComponent<SpriteRenderer>().sprite=numSprite[dig0];
	}
	
	public virtual int getValue (string type)
	{
		return PlayerPrefs.GetInt(selectKiroku.ToString()+"_"+type);
	}
	
	/// <summary>
	/// The bar width is the total as a fraction of 2000, clamped, so 1000 gives x scale 0.5.
	/// </summary>
	public virtual void statusBar (float totalProb)
	{
		if (totalProb>2000) {
			totalProb=2000;
		}
		float statusBarNaga=totalProb/2000;
		Vector3 barScale=GameObject.Find("status_bar").transform.localScale;
		barScale.x=statusBarNaga;
		GameObject.Find("status_bar").transform.localScale=barScale;
		
		int treasure100Flag=PlayerPrefs.GetInt(selectKiroku.ToString()+"_card701");
		int treasure300Flag=PlayerPrefs.GetInt(selectKiroku.ToString()+"_card702");
		int treasure600Flag=PlayerPrefs.GetInt(selectKiroku.ToString()+"_card703");
		int treasure1000Flag=PlayerPrefs.GetInt(selectKiroku.ToString()+"_card704");
		
		if (totalProb>199 && treasure100Flag==0) {
			UnityEngine.Object.Destroy(GameObject.Find("stS_100"));
		} else {
			UnityEngine.Object.Destroy(GameObject.Find("stL_100"));
		}
		if (totalProb>599 && treasure300Flag==0) {
			UnityEngine.Object.Destroy(GameObject.Find("stS_300"));
		} else {
			UnityEngine.Object.Destroy(GameObject.Find("stL_300"));
		}
		if (totalProb>1199 && treasure600Flag==0) {
			UnityEngine.Object.Destroy(GameObject.Find("stS_600"));
		} else {
			UnityEngine.Object.Destroy(GameObject.Find("stL_600"));
		}
		if (totalProb>1999 && treasure1000Flag==0) {
			UnityEngine.Object.Destroy(GameObject.Find("stS_1000"));
		} else {
			UnityEngine.Object.Destroy(GameObject.Find("stL_1000"));
		}
		
		// A nonzero card flag swaps that chest's sprite to the opened one, whatever the total.
		if (treasure100Flag>0) {
			GameObject.Find("c100").GetComponent<SpriteRenderer>().sprite=treasureOpen;
		}
		if (treasure300Flag>0) {
			GameObject.Find("c300").GetComponent<SpriteRenderer>().sprite=treasureOpen;
		}
		if (treasure600Flag>0) {
			GameObject.Find("c600").GetComponent<SpriteRenderer>().sprite=treasureOpen;
		}
		if (treasure1000Flag>0) {
			GameObject.Find("c1000").GetComponent<SpriteRenderer>().sprite=treasureOpen;
		}
		
	}
	
	/// <summary>
	/// Index 0 is left at 0 so that MaxPos can return 0 to mean "none". Dans 1 to 9 each get point
	/// = nigate/(nigate+tokui)*100, truncated, so 3 and 1 give 75.
	/// </summary>
	public virtual void nigateDan ()
	{
		int[] nigate=new int[10];
		int[] tokui=new int[10];
		int[] point=new int[10];
		
		for (int i=1; i<10; i++) {
			nigate[i]=PlayerPrefs.GetInt(selectKiroku.ToString()+"_nigateDan"+i.ToString());
			tokui[i]=PlayerPrefs.GetInt(selectKiroku.ToString()+"_tokuiDan"+i.ToString());
			// Dans with no nigate count score 0, which also avoids 0/0 when both counters are
			// empty.
			if (nigate[i]==0) {
				point[i]=0;
				Debug.Log("dan"+i+" : "+point[i]);
			} else {
				float a=(float)nigate[i];
				float b=(float)tokui[i];
				float pt=(a/(b+a))*100;
				point[i]=(int)pt;
				Debug.Log("dan"+i+" : "+a+" / "+(a+b)+" = "+pt);
			}
		}
		int maxPos1=MaxPos(point);
		Debug.Log(maxPos1);
		if (maxPos1!=0) {
			GameObject.Find("w1").GetComponent<SpriteRenderer>().sprite=numSprite[maxPos1];
		}else{
			UnityEngine.Object.Destroy(GameObject.Find("wA1"));
		}
		
		// Zeroing the winner lets the next MaxPos find the next highest. A 0 result leaves
		// point[0] at 0, so later picks also come out 0 and their wA objects are removed.
		point[maxPos1]=0;
		int maxPos2=MaxPos(point);
		if (maxPos2!=0) {
			GameObject.Find("w2").GetComponent<SpriteRenderer>().sprite=numSprite[maxPos2];
		}else{
			UnityEngine.Object.Destroy(GameObject.Find("wA2"));
		}
		
		point[maxPos2]=0;
		int maxPos3=MaxPos(point);
		if (maxPos3!=0) {
			GameObject.Find("w3").GetComponent<SpriteRenderer>().sprite=numSprite[maxPos3];
		}else{
			UnityEngine.Object.Destroy(GameObject.Find("wA3"));
		}
		
	}
	
	/// <summary>
	/// Returns the index from 1 up with the largest positive value, or 0 if none is positive. Ties
	/// go to the lowest index because the comparison is strict.
	/// </summary>
	public virtual int MaxPos (int[] intArray)
	{
		int maxPos=0;
		int maxPoint=0;
		for (int i=1; i<intArray.Length; i++) {
			
			if (intArray[i]>maxPoint) {
				maxPoint=intArray[i];
				maxPos=i;
			}
			
		}
		return maxPos;
	}
}
