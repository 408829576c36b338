/*
 * Handles taps on the status screen. Return goes back to the map, and each of four bonus buttons
 * writes its own bossCard value to PlayerPrefs before loading the treasure scene. Every handled
 * tap disables touch, plays a sound and a click animation, moves the slash effect onto the tapped
 * object, then waits 0.6 s before the load. Start must cache the slash object and the sound
 * component before any tap arrives.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tTarget_status : MonoBehaviour
{
	private GameObject slash;
	private gameSE audioScript;
	/// <summary>
	/// Cleared by the first handled tap and never set again, so only one scene change can start.
	/// </summary>
	private bool enableTouch;

	public virtual void Start()
	{
		enableTouch = true;
		slash = GameObject.Find("slash");
		audioScript = (gameSE)GameObject.Find("SoundClip").GetComponent(typeof(gameSE));
	}

	public virtual IEnumerator tapObject( string objName )
	{
		// Stays null for unhandled names; each handled branch assigns it before slashAnimate uses
		// it.
		GameObject tObject = null;
		if (enableTouch)
		{
			if (objName == "return")
			{
				enableTouch = false;
				audioScript.playSE("com_back");
				tObject = GameObject.Find("return");
				tObject.GetComponent<Animation>().Play("click");
				slashAnimate(tObject);
				yield return new WaitForSeconds(0.6f);
				Application.LoadLevel("map");
				yield break;
			}
			if (objName == "sBonus100")
			{
				enableTouch = false;
				audioScript.playSE("com_slice");
				tObject = GameObject.Find(objName);
				tObject.GetComponent<Animation>().Play("click");
				slashAnimate(tObject);
				yield return new WaitForSeconds(0.6f);
				// Each bonus button maps to one value: sBonus100 to 701, sBonus300 to 702,
				// sBonus600 to 703, sBonus1000 to 704. The value is written after the wait, just
				// before the load.
				PlayerPrefs.SetInt("bossCard", 701);
				Application.LoadLevel("treasure");
				yield break;
			}
			if (objName == "sBonus300")
			{
				enableTouch = false;
				audioScript.playSE("com_slice");
				tObject = GameObject.Find(objName);
				tObject.GetComponent<Animation>().Play("click");
				slashAnimate(tObject);
				yield return new WaitForSeconds(0.6f);
				PlayerPrefs.SetInt("bossCard", 702);
				Application.LoadLevel("treasure");
				yield break;
			}
			if (objName == "sBonus600")
			{
				enableTouch = false;
				audioScript.playSE("com_slice");
				tObject = GameObject.Find(objName);
				tObject.GetComponent<Animation>().Play("click");
				slashAnimate(tObject);
				yield return new WaitForSeconds(0.6f);
				PlayerPrefs.SetInt("bossCard", 703);
				Application.LoadLevel("treasure");
				yield break;
			}
			if (objName == "sBonus1000")
			{
				enableTouch = false;
				audioScript.playSE("com_slice");
				tObject = GameObject.Find(objName);
				tObject.GetComponent<Animation>().Play("click");
				slashAnimate(tObject);
				yield return new WaitForSeconds(0.6f);
				PlayerPrefs.SetInt("bossCard", 704);
				Application.LoadLevel("treasure");
				yield break;
			}
			else
			{
				yield break;
			}
		}
	}

	public virtual void slashAnimate( GameObject setPosition )
	{
		// Copies the world position, so the effect lands on the object wherever it sits in the
		// hierarchy; setPosition must not be null.
		slash.transform.position = setPosition.transform.position;
		((Animator)slash.GetComponent(typeof(Animator))).SetTrigger("slash");
	}

	public virtual void Main()
	{
	}
}
