/*
 * Runs the title screen for three save slots. Start reads each slot's "_genderUser" value and
 * removes the title objects that do not fit that state. It then checks a purchase flag and asks
 * chain_point for a daily bonus on filled slots, and sets the title sprite and subtitle from the
 * system language. startScene records the chosen slot and fades out, then loads "map" for a filled
 * slot or "select" for an empty one.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class title : MonoBehaviour
{

	private gameSE audioScript;
	
	private int k1;
	private int k2;
	private int k3;
	
	public GameObject TitleGo;
	public Sprite[] TitleSpr;
	public GameObject SubTitle;

	
	public title ()
	{
	}
	
	/// <summary>
	/// The sound component is cached in Awake so that startScene can play effects without looking
	/// it up again.
	/// </summary>
	public virtual void Awake ()
	{
		audioScript = (gameSE)GameObject.Find("SoundClip").GetComponent(typeof(gameSE));
	}
	
	public virtual void Start ()
	{
		// setKirokuStatus has to run before checkDailyBonus, because that method tests the k1 to
		// k3 values it fills.
		setKirokuStatus();
		checkV1purchase();
		checkDailyBonus();
		
		Debug.Log("System Language:"+CaldarexAndroidPlugin.GetSystemLanguage()+" ID:"+CaldarexAndroidPlugin.GetSystemLanguageID());
		// The language ID is used directly as an index into TitleSpr, so the array needs an entry
		// for each ID the plugin can return.
		TitleGo.GetComponent<SpriteRenderer>().sprite=TitleSpr[(int)CaldarexAndroidPlugin.GetSystemLanguageID()];
		SubTitle.GetComponent<TextMesh>().text=CaldarexAndroidPlugin.GetStringFromStringXML("sub_title");
		
	
	}
	
	public virtual void Update ()
	{
		if (Input.GetKey(KeyCode.Escape)) {
			Debug.Log("Aplication Quit");
			Application.Quit();
		}
	}
	
	public virtual void setKirokuStatus ()
	{
		k1=readData(1);
		k2=readData(2);
		k3=readData(3);

		kirokuDisplay(1,k1);
		kirokuDisplay(2,k2);
		kirokuDisplay(3,k3);
		
	}
	
	/// <summary>
	/// When "purchased" is set but slot 1's "1_purchase" is below 1, the alreadyP object is moved
	/// to x = -2.92.
	/// </summary>
	public virtual void checkV1purchase ()
	{
		int used=PlayerPrefs.GetInt("purchased");
		int purchaseTit=PlayerPrefs.GetInt("1_purchase");
		if (used>0 && purchaseTit<1) {
			float tmpPos=-2.92f;
			Vector3 alreadyPos=GameObject.Find("alreadyP").transform.localPosition;
			alreadyPos.x=tmpPos;
			GameObject.Find("alreadyP").transform.localPosition=alreadyPos;
		}
	}
	
	public virtual int readData (int dataNum)
	{
		return PlayerPrefs.GetInt(dataNum+"_genderUser");
	}
	
	/// <summary>
	/// A value of 0 keeps the empty-slot panel and start button. A value of 1 keeps the full panel
	/// with the kazumaru icon, and 2 keeps it with the kazuha icon. Any other value also removes
	/// the start button and both icons.
	/// </summary>
	public virtual void kirokuDisplay (int kNum, int dataNum)
	{
		switch (dataNum) {
			case 0:
				UnityEngine.Object.Destroy(GameObject.Find("Title_kiroku_full_"+kNum.ToString()));
				UnityEngine.Object.Destroy(GameObject.Find("icon_kazumaru_"+kNum.ToString()));
				UnityEngine.Object.Destroy(GameObject.Find("icon_kazuha_"+kNum.ToString()));
				
				break;
			case 1:
				UnityEngine.Object.Destroy(GameObject.Find("Title_kiroku_empty_"+kNum.ToString()));
				UnityEngine.Object.Destroy(GameObject.Find("but_start_"+kNum.ToString()));
				UnityEngine.Object.Destroy(GameObject.Find("icon_kazuha_"+kNum.ToString()));
				break;
			case 2:
				UnityEngine.Object.Destroy(GameObject.Find("Title_kiroku_empty_"+kNum.ToString()));
				UnityEngine.Object.Destroy(GameObject.Find("but_start_"+kNum.ToString()));
				UnityEngine.Object.Destroy(GameObject.Find("icon_kazumaru_"+kNum.ToString()));
				break;
			default:
				UnityEngine.Object.Destroy(GameObject.Find("Title_kiroku_full_"+kNum.ToString()));
				UnityEngine.Object.Destroy(GameObject.Find("but_start_"+kNum.ToString()));
				UnityEngine.Object.Destroy(GameObject.Find("icon_kazumaru_"+kNum.ToString()));
				UnityEngine.Object.Destroy(GameObject.Find("icon_kazuha_"+kNum.ToString()));
				break;
		}
	}
	
	/// <summary>
	/// The slot choice is saved before the scene change, and currentDan is reset to 0. An sK
	/// outside 1 to 3 leaves genderV at 0, which leads to "select".
	/// </summary>
	public virtual IEnumerator startScene (GameObject tObject, int sK)
	{
		audioScript.playSE("title_start");
		PlayerPrefs.SetInt("selectKiroku",sK);
		PlayerPrefs.SetInt("currentDan",0);
		tObject.GetComponent<Animation>().Play("click");
		int genderV=default(int);
		switch (sK) {
			case 1:
				genderV=k1;
				break;
			case 2:
				genderV=k2;
				break;
			case 3:
				genderV=k3;
				break;
			default:
				break;
		}
		// The 0.6 s wait lets the click animation and sound play, and the 1 s wait after starting
		// the fade lets it cover the screen before the scene loads.
		yield return new WaitForSeconds(0.6f);
		StartCoroutine_Auto(GameObject.Find("PlaneBlack").GetComponent<blackTrans>().fadeInOut(10, 1, true));
		yield return new WaitForSeconds(1);
		if (genderV>0) {
			Application.LoadLevel("map");
		} else {
			Application.LoadLevel("select");
		}
	}
	
	/// <summary>
	/// Only slots with a positive gender value are checked, and each one is passed to chain_point
	/// as "1", "2" or "3". A true result sets that slot's alert z to 0.
	/// </summary>
	public virtual void checkDailyBonus ()
	{
		bool f1=default(bool);
		if (k1>0) {
			f1=((chain_point)GameObject.Find("Script_DB").GetComponent(typeof(chain_point))).dailyBonus("1");
		}
		bool f2=default(bool);
		if (k2>0) {
			f2=((chain_point)GameObject.Find("Script_DB").GetComponent(typeof(chain_point))).dailyBonus("2");
		}
		bool f3=default(bool);
		if (k3>0) {
			f3=((chain_point)GameObject.Find("Script_DB").GetComponent(typeof(chain_point))).dailyBonus("3");
		}
		Debug.Log(f1+","+f2+","+f3);
		
		if (f1) {
			Vector3 alertPos1=GameObject.Find("DB_alert1").transform.localPosition;
			alertPos1.z=0;
			GameObject.Find("DB_alert1").transform.localPosition=alertPos1;
		}
		if (f2) {
			Vector3 alertPos2=GameObject.Find("DB_alert2").transform.localPosition;
			alertPos2.z=0;
			GameObject.Find("DB_alert2").transform.localPosition=alertPos2;
		}
		if (f3) {
			Vector3 alertPos3=GameObject.Find("DB_alert3").transform.localPosition;
			alertPos3.z=0;
			GameObject.Find("DB_alert3").transform.localPosition=alertPos3;
		}
	}
}
