/*
 * Handles taps on the stage-select map. tapObject picks an action from the tapped object's name:
 * open a dan panel of stages, start a stage, close the dan or purchase panel, or load another
 * scene. The enableClick flag is cleared while an animation or scene change runs and set again
 * when it finishes, so taps in that window are ignored. The static tempDan is set in openDan and
 * read by clickAction and jumpOutofDan to build stage numbers and reset the panel. Settings the
 * next scene needs are written to PlayerPrefs before Application.LoadLevel.
 */
using System;
using UnityEngine;

[Serializable]
public class tTarget_map : MonoBehaviour
{
	private GameObject slash;

	/// <summary>
	/// Gate checked at the top of tapObject; each branch that animates clears it and restores it
	/// when done, except branches that end in a scene load.
	/// </summary>
	private bool enableClick;

	/// <summary>
	/// Static, so the chosen dan is shared by every tTarget_map instance and survives between
	/// calls.
	/// </summary>
	[NonSerialized]
	public static int tempDan;

	private gameSE audioScript;

	/// <summary>
	/// Read once in Start and used as the prefix of the daily-bonus PlayerPrefs keys.
	/// </summary>
	private int selectKiroku;

	private bool openDanFlg;

	private bool openPurchaseFlg;

	public virtual void Start()
	{
		slash = GameObject.Find("slash");
		enableClick = true;
		audioScript = (gameSE)GameObject.Find("SoundClip").GetComponent(typeof(gameSE));
		selectKiroku = PlayerPrefs.GetInt("selectKiroku");
		openDanFlg = false;
		openPurchaseFlg = false;
	}

	public virtual System.Collections.IEnumerator tapObject(string objName)
	{
		if (!enableClick)
		{
			yield break;
		}
		if (objName.Substring(0, 4) == "icon")
		{
			// Neither coroutine is awaited: the ninja jump and openDan run side by side, and
			// openDanFlg is set at once.
			StartCoroutine_Auto(ninjaJump(new Vector3(14f, -14.5f, 0f), new Vector3(1.6f, 1.6f, 1.6f)));
			StartCoroutine_Auto(openDan(objName));
			openDanFlg = true;
			yield break;
		}
		if (objName.Substring(0, 4) == "dan_")
		{
			StartCoroutine_Auto(clickAction(objName));
			yield break;
		}
		if (objName == "but_qAni")
		{
			audioScript.playSE("com_back");
			// Closes the purchase panel by moving "Purchase" to x = 100, the same x jumpOutofDan
			// uses for DanStage, then clears openPurchaseFlg so clickAction can offer it again.
			enableClick = false;
			StartCoroutine_Auto(clickAnimate(objName, true));
			yield return new WaitForSeconds(0.4f);
			Vector3 position = GameObject.Find("Purchase").transform.position;
			position.x = 100f;
			GameObject.Find("Purchase").transform.position = position;
			openPurchaseFlg = false;
			enableClick = true;
			yield break;
		}
		if (objName == "but_closeAni")
		{
			audioScript.playSE("com_back");
			StartCoroutine_Auto(jumpOutofDan("but_closeAni"));
			openDanFlg = false;
			yield break;
		}
		if (objName == "mugenIcon")
		{
			enableClick = false;
			// mapScript.mugenIcon is read as a static flag. When it is false, the icon plays
			// click_no and taps come back after 0.4 s.
			if (mapScript.mugenIcon)
			{
				audioScript.playSE("map_start");
				StartCoroutine_Auto(clickAnimate(objName, true));
				// Stage and dan 99 mark this choice for the shugyou scene, apart from the numbered
				// stages built in clickAction.
				PlayerPrefs.SetInt("selectStage", 99);
				PlayerPrefs.SetInt("currentDan", 99);
				ninjaJumpOut(GameObject.Find("Kmaru_ani"));
				yield return new WaitForSeconds(0.4f);
				// The fade starts, and the 1 s wait lets it play before the event is logged and
				// the scene loads.
				StartCoroutine_Auto(((blackTrans)GameObject.Find("PlaneBlack").GetComponent(typeof(blackTrans))).fadeInOut(10f, 0.5f, true));
				yield return new WaitForSeconds(1f);
				((flurryEvent)GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent("stageMugen");
				Application.LoadLevel("shugyou");
			}
			else
			{
				StartCoroutine_Auto(clickAnimate(objName, false));
				yield return new WaitForSeconds(0.4f);
				enableClick = true;
			}
			yield break;
		}
		if (objName == "but_collection")
		{
			enableClick = false;
			audioScript.playSE("com_click");
			GameObject.Find("but_collection").GetComponent<Animation>().Play("click");
			yield return new WaitForSeconds(0.4f);
			PlayerPrefs.SetInt("currentDan", 0);
			((flurryEvent)GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent("ToCollectionPage");
			Application.LoadLevel("collection");
			yield break;
		}
		if (objName == "but_status")
		{
			enableClick = false;
			audioScript.playSE("com_click");
			GameObject.Find("but_status").GetComponent<Animation>().Play("click");
			yield return new WaitForSeconds(0.4f);
			PlayerPrefs.SetInt("currentDan", 0);
			((flurryEvent)GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent("ToStatusPage");
			Application.LoadLevel("status");
			yield break;
		}
		if (objName == "return")
		{
			enableClick = false;
			audioScript.playSE("com_back");
			PlayerPrefs.SetInt("openNewStage", 0);
			GameObject.Find("return").GetComponent<Animation>().Play("click");
			yield return new WaitForSeconds(0.4f);
			PlayerPrefs.SetInt("currentDan", 0);
			Application.LoadLevel("title");
			yield break;
		}
		if (objName == "tableAni")
		{
			enableClick = false;
			audioScript.playSE("com_click");
			GameObject.Find("tableAni").GetComponent<Animation>().Play("click");
			yield return new WaitForSeconds(0.4f);
			PlayerPrefs.SetInt("currentDan", 0);
			((flurryEvent)GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent("ToTablePage");
			Application.LoadLevel("table");
			yield break;
		}
		if (objName == "but_recieve")
		{
			enableClick = false;
			audioScript.playSE("com_click");
			GameObject.Find("but_recieve").GetComponent<Animation>().Play("click");
			// Keys are prefixed with the record number. For example, selectKiroku 2 writes
			// "2_lastAccessDay". Clicks are not re-enabled because the treasure scene loads.
			PlayerPrefs.SetInt(selectKiroku + "_dailybonusFlag", 0);
			PlayerPrefs.SetString(selectKiroku + "_lastAccessDay", DateTime.Now.Day.ToString());
			PlayerPrefs.SetString(selectKiroku + "_lastAccessMonth", DateTime.Now.Month.ToString());
			yield return new WaitForSeconds(0.4f);
			Application.LoadLevel("treasure");
		}
	}

	public virtual System.Collections.IEnumerator clickAnimate(string objName, bool yN)
	{
		GameObject tObject = GameObject.Find(objName);
		if (yN)
		{
			tObject.GetComponent<Animation>().Play("click");
			slashAnimate(tObject);
		}
		else
		{
			audioScript.playSE("map_notyet");
			tObject.GetComponent<Animation>().Play("click_no");
		}
		yield return new WaitForSeconds(0.5f);
	}

	public virtual System.Collections.IEnumerator openDan(string objName)
	{
		enableClick = false;
		audioScript.playSE("com_slice");
		// The dan number is every character from index 8 on. A 9-character name ending in "3"
		// gives tempDan 3. int.Parse throws if that tail is not an integer.
		string obNum = objName.Substring(8, objName.Length - 8);
		tempDan = int.Parse(obNum);
		// Waits the 0.5 s of clickAnimate before setDan, then another 0.5 s before taps are
		// accepted again.
		yield return StartCoroutine_Auto(clickAnimate(objName, true));
		((mapScript)GameObject.Find("ScriptMap").GetComponent(typeof(mapScript))).setDan(tempDan);
		yield return new WaitForSeconds(0.5f);
		enableClick = true;
	}

	public virtual System.Collections.IEnumerator clickAction(string objName)
	{
		enableClick = false;
		// The stage slot within the dan is every character from index 12 on.
		string obNum = objName.Substring(12, objName.Length - 12);
		bool purchaseBool = mapScript.debugPurchase;
		// Unless debugPurchase is set, slots above 1 in dans above 3 lead to the purchase window
		// instead of a stage. For example, tempDan 4 with slot 2 opens it, while slot 1 or dan 3
		// falls through.
		if (!purchaseBool && tempDan > 3 && int.Parse(obNum) > 1 && !openPurchaseFlg)
		{
			StartCoroutine_Auto(clickAnimate(objName, false));
			StartCoroutine_Auto(((iap)GameObject.Find("iapScript").GetComponent(typeof(iap))).checkPurchaseStatus());
			// The dan panel is closed through the tTarget_map object found by name, not
			// necessarily this instance.
			StartCoroutine_Auto(((tTarget_map)GameObject.Find("tTarget_map").GetComponent(typeof(tTarget_map))).jumpOutofDan("but_closeAni"));
			openDanFlg = false;
			Debug.Log("Open Purchase Window");
			openPurchaseFlg = true;
		}
		else
		{
			// Equals (tempDan - 1) * 4 + slot. For example, tempDan 2 and slot 3 give 8 - 1 = 7,
			// so each dan owns four consecutive stage numbers.
			int stageNum = tempDan * 4 - (4 - int.Parse(obNum));
			int cAccess = checkAccessible(stageNum);
			if (cAccess > 0)
			{
				audioScript.playSE("map_start");
				StartCoroutine_Auto(clickAnimate(objName, true));
				PlayerPrefs.SetInt("selectStage", stageNum);
				PlayerPrefs.SetInt("currentDan", tempDan);
				ninjaJumpOut(GameObject.Find("Kmaru_ani"));
				yield return new WaitForSeconds(0.4f);
				StartCoroutine_Auto(((blackTrans)GameObject.Find("PlaneBlack").GetComponent(typeof(blackTrans))).fadeInOut(10f, 0.5f, true));
				yield return new WaitForSeconds(1f);
				((flurryEvent)GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent("stage" + tempDan + "x" + obNum);
				Application.LoadLevel("shugyou");
			}
			else
			{
				StartCoroutine_Auto(clickAnimate(objName, false));
				yield return new WaitForSeconds(0.4f);
			}
		}
		// Reached on both paths, including after LoadLevel is requested on the start path.
		enableClick = true;
	}

	public virtual void slashAnimate(GameObject setPosition)
	{
		slash.transform.position = setPosition.transform.position;
		((Animator)slash.GetComponent(typeof(Animator))).SetTrigger("slash");
	}

	public virtual System.Collections.IEnumerator ninjaJump(Vector3 ninjaPos, Vector3 ninjaSize)
	{
		GameObject ninjaObj = GameObject.Find("Kmaru_ani");
		ninjaJumpOut(ninjaObj);
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("Kmaru_Idle").transform.localPosition = ninjaPos;
		GameObject.Find("Kmaru_Idle").transform.localScale = ninjaSize;
		// The forward jump-out played earlier is replayed in reverse from its last frame, so the
		// ninja appears to land at the new idle position and scale.
		ninjaObj.GetComponent<Animation>()["Kmaru_jumpOut"].time = ninjaObj.GetComponent<Animation>()["Kmaru_jumpOut"].length;
		ninjaObj.GetComponent<Animation>()["Kmaru_jumpOut"].speed = -1f;
		ninjaObj.GetComponent<Animation>().Play("Kmaru_jumpOut");
		yield return new WaitForSeconds(0.1f);
		audioScript.playSE("map_landing");
		yield return new WaitForSeconds(0.25f);
		ninjaObj.GetComponent<Animation>().Play("kazu_idle");
	}

	public virtual void ninjaJumpOut(GameObject ninjaObj)
	{
		ninjaObj.GetComponent<Animation>()["Kmaru_jumpOut"].time = 0f;
		ninjaObj.GetComponent<Animation>()["Kmaru_jumpOut"].speed = 1f;
		ninjaObj.GetComponent<Animation>().Play("Kmaru_jumpOut");
	}

	public virtual int checkAccessible(int num)
	{
		// stageArray is indexed before the switch, so num must be in range even for the forced
		// cases.
		int result = mapScript.stageArray[num];
		switch (num)
		{
		// These are slot 1 of dans 1 to 9 (tempDan * 4 - 3). They always return 1, so each of
		// those dans' first stage is playable whatever stageArray holds.
		case 1:
		case 5:
		case 9:
		case 13:
		case 17:
		case 21:
		case 25:
		case 29:
		case 33:
			result = 1;
			break;
		}
		return result;
	}

	public virtual System.Collections.IEnumerator jumpOutofDan(string objName)
	{
		enableClick = false;
		StartCoroutine_Auto(clickAnimate(objName, true));
		// The ninja returns to the map origin at scale 1, undoing the 1.6 scale set when the dan
		// opened.
		StartCoroutine_Auto(ninjaJump(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f)));
		yield return new WaitForSeconds(0.4f);
		Vector3 position = GameObject.Find("DanStage").transform.position;
		position.x = 100f;
		GameObject.Find("DanStage").transform.position = position;
		((mapScript)GameObject.Find("ScriptMap").GetComponent(typeof(mapScript))).resetDan(tempDan);
		enableClick = true;
	}

	/// <summary>
	/// Read-only accessors let other scripts check panel state and whether taps are accepted.
	/// </summary>
	public virtual bool GetOpenDanFlg()
	{
		return openDanFlg;
	}

	public virtual bool GetEnableClick()
	{
		return enableClick;
	}

	public virtual bool GetOpenPurchaseFlg()
	{
		return openPurchaseFlg;
	}

	public virtual void Main()
	{
	}
}
