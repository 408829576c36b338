/*
 * Handles taps on the character-select screen. tapObject takes a tapped object's name and switches
 * between the boy and girl choices with animations and sounds. On confirm it stores the choice
 * under the save slot read in Start and loads the map scene. Start must run first, because it
 * caches the slot, the two animation objects and the sound component. The enableTouch flag blocks
 * further taps once a scene change begins.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tTarget_select : MonoBehaviour
{
	/// <summary>
	/// Slot number read from PlayerPrefs; it prefixes the gender key and the analytics event name.
	/// </summary>
	private int selectKiroku;
	/// <summary>
	/// Set by checkV1purchase; when true, gotoMap moves the general purchase flag onto the
	/// "1_purchase" key.
	/// </summary>
	private bool oldPurchaseBool;
	private GameObject boyAnimation;
	private GameObject girlAnimation;
	/// <summary>
	/// Stays false until the first boy or girl tap. That first tap slides in the footer frame
	/// instead of playing the other side's back animation.
	/// </summary>
	private bool firstAct;
	/// <summary>
	/// 0 until a choice is made, then 1 for boy and 2 for girl.
	/// </summary>
	private int gender;
	private bool enableTouch;
	private gameSE audioSE;

	public virtual void Start()
	{
		enableTouch = true;
		selectKiroku = PlayerPrefs.GetInt("selectKiroku");
		// Must run after selectKiroku is read, because the check tests the slot number.
		checkV1purchase();
		boyAnimation = GameObject.Find("sAniBoy");
		girlAnimation = GameObject.Find("sAniGirl");
		audioSE = (gameSE)GameObject.Find("SoundClip").GetComponent(typeof(gameSE));
	}

	public virtual IEnumerator tapObject( string objName )
	{
		if (enableTouch)
		{
			if (objName == "return")
			{
				enableTouch = false;
				GameObject.Find("return").GetComponent<Animation>().Play("click");
				audioSE.playSE("com_back");
				yield return new WaitForSeconds(0.6f);
				Application.LoadLevel("title");
				yield break;
			}
			if (objName == "sBoy")
			{
				// Ignores a repeat tap on the side already chosen; for example, with gender 1 and
				// firstAct true this test is false.
				if (!firstAct || gender == 2)
				{
					gender = 1;
					boyAnimation.GetComponent<Animation>().Play("select_boy");
					if (firstAct)
					{
						audioSE.playSE("com_click");
						girlAnimation.GetComponent<Animation>().Play("select_girl_back");
					}
					else
					{
						audioSE.playSE("com_click");
						firstAct = true;
						GameObject.Find("frameIn").GetComponent<Animation>().Play("but_footer_in");
					}
				}
				yield break;
			}
			if (objName == "sGirl")
			{
				if (!firstAct || gender == 1)
				{
					gender = 2;
					girlAnimation.GetComponent<Animation>().Play("select_girl");
					if (firstAct)
					{
						audioSE.playSE("com_click");
						boyAnimation.GetComponent<Animation>().Play("select_boy_back");
					}
					else
					{
						audioSE.playSE("com_click");
						firstAct = true;
						GameObject.Find("frameIn").GetComponent<Animation>().Play("but_footer_in");
					}
				}
				yield break;
			}
			// If no side was chosen yet, gender is still 0, so 0 is saved and the event logged is
			// "CharaBoy".
			if (objName == "but_chosen1")
			{
				audioSE.playSE("com_slice");
				enableTouch = false;
				setGender(gender);
				((flurryEvent)GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent(gender == 2 ? "CharaGirl" : "CharaBoy");
				GameObject.Find("but_chosen1").GetComponent<Animation>().Play("click");
				StartCoroutine(gotoMap());
				yield break;
			}
			else
			{
				yield break;
			}
		}
	}

	public virtual void setGender( int gender )
	{
		// The key is the slot number plus a suffix; for example, slot 2 writes "2_genderUser".
		PlayerPrefs.SetInt(selectKiroku + "_genderUser", gender);
		((flurryEvent)GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent("KirokuUsed" + selectKiroku);
	}

	public virtual void checkV1purchase()
	{
		int purchased;
		purchased = PlayerPrefs.GetInt("purchased");
		int purchase;
		purchase = PlayerPrefs.GetInt("1_purchase");
		// Only slot 1 qualifies: "purchased" must be above 0 and "1_purchase" below 1. Keys that
		// are missing read as 0.
		if (selectKiroku == 1 && purchased > 0 && purchase < 1) oldPurchaseBool = true;

	}

	public virtual IEnumerator gotoMap()
	{
		if (oldPurchaseBool)
		{
			// Setting the slot key and clearing the general one makes later checkV1purchase calls
			// leave oldPurchaseBool false.
			PlayerPrefs.SetInt("1_purchase", 1);
			PlayerPrefs.SetInt("purchased", 0);
		}
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel("map");
	}

	public virtual void Main()
	{
	}
}
