/*
 * Handles taps on the title screen. Each of the three slot buttons passes its object and its slot
 * number, 1 to 3, to title.startScene as a coroutine and fires the slash effect. A fourth button
 * opens an external store page. Slot buttons disable touch for good, while the link button
 * disables it only during its two 0.4 s waits and then enables it again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tTarget_title : MonoBehaviour
{
	private GameObject slash;
	private gameSE audioScript;
	private bool enableTouch;

	public virtual void Start()
	{
		enableTouch = true;
		slash = GameObject.Find("slash");
		audioScript = (gameSE)GameObject.Find("SoundClip").GetComponent(typeof(gameSE));
	}

	public virtual IEnumerator tapObject( string objName )
	{
		GameObject tObject = null;
		// Stays 0 unless a slot button sets it before startScene is called.
		int selectKiroku = default(int);
		if (enableTouch)
		{
			if (objName == "but_1")
			{
				enableTouch = false;
				selectKiroku = 1;
				tObject = GameObject.Find("but_1");
				// The coroutine is started on this behaviour, so it stops if this object is
				// destroyed or disabled.
				StartCoroutine(((title)GameObject.Find("TitleScript").GetComponent(typeof(title))).startScene(tObject, selectKiroku));
				slashAnimate(tObject);
				yield break;
			}
			if (objName == "but_2")
			{
				enableTouch = false;
				selectKiroku = 2;
				tObject = GameObject.Find("but_2");
				StartCoroutine(((title)GameObject.Find("TitleScript").GetComponent(typeof(title))).startScene(tObject, selectKiroku));
				slashAnimate(tObject);
				yield break;
			}
			if (objName == "but_3")
			{
				enableTouch = false;
				selectKiroku = 3;
				tObject = GameObject.Find("but_3");
				StartCoroutine(((title)GameObject.Find("TitleScript").GetComponent(typeof(title))).startScene(tObject, selectKiroku));
				slashAnimate(tObject);
				yield break;
			}
			if (objName == "free_link")
			{
				enableTouch = false;
				audioScript.playSE("com_click");
				GameObject.Find("free_link").GetComponent<Animation>().Play("click");
				yield return new WaitForSeconds(0.4f);
				Application.OpenURL("market://details?id=com.solvotor.kukug");
				yield return new WaitForSeconds(0.4f);
				// Re-enabled so that after returning from the store page the player can still use
				// the title buttons.
				enableTouch = true;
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
		// Copies the tapped object's world position before firing the trigger, so the effect plays
		// on that button.
		slash.transform.position = setPosition.transform.position;
		((Animator)slash.GetComponent(typeof(Animator))).SetTrigger("slash");
	}

	public virtual void Main()
	{
	}
}
