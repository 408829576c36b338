/*
 * Handles taps on the treasure screen. The first chest tap starts treasureScript.openChest, and
 * later chest taps do nothing. The quit button plays a sound and a click, starts a fade on
 * PlaneBlack and loads the map. The chest and quit paths use separate flags, so opening the chest
 * does not depend on the quit flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tTarget_treasure : MonoBehaviour
{
	private GameObject slash;
	private gameSE audioScript;
	/// <summary>
	/// Guards only the quit button; it is cleared on the first quit tap and never set again.
	/// </summary>
	private bool enableBool;
	private bool openChest;

	public virtual void Start()
	{
		enableBool = true;
		openChest = true;
		slash = GameObject.Find("slash");
		audioScript = (gameSE)GameObject.Find("SoundClip").GetComponent(typeof(gameSE));
	}

	public virtual IEnumerator tapObject( string objName )
	{
		// The chest opens once. openChest stays false afterward and is exposed through
		// GetOpenChestFlg.
		if (objName == "chestAnimation")
		{
			if (openChest)
			{
				StartCoroutine(((treasureScript)GameObject.Find("treasureScript").GetComponent(typeof(treasureScript))).openChest());
				openChest = false;
			}
		}
		else
		{
			if (objName == "but_quit_ani")
			{
				if (enableBool)
				{
					enableBool = false;
					audioScript.playSE("com_back");
					GameObject.Find("but_quit_ani").GetComponent<Animation>().Play("click");
					// After the click there is a 0.2 s wait, then the fade starts, then 0.4 s more
					// pass before the load, 0.6 s in total.
					yield return new WaitForSeconds(0.2f);
					StartCoroutine(((blackTrans)GameObject.Find("PlaneBlack").GetComponent(typeof(blackTrans))).fadeInOut(10f, 0.5f, true));
					yield return new WaitForSeconds(0.4f);
					Application.LoadLevel("map");
					yield break;
				}
				else
				{
					yield break;
				}
			}
			else
			{
				yield break;
			}
		}
	}

	public virtual void slashAnimate( GameObject setPosition )
	{
		slash.transform.position = setPosition.transform.position;
		((Animator)slash.GetComponent(typeof(Animator))).SetTrigger("slash");
	}

	public virtual bool GetOpenChestFlg()
	{
		// True until the first chest tap, false from then on.
		return openChest;
	}

	public virtual void Main()
	{
	}
}
