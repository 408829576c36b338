/*
 * Handles taps on the collection screen by the first four letters of the tapped object's name,
 * playing sounds and calling collectionScript. enableBool blocks further taps during the back and
 * return actions.
 */
using UnityEngine;
using System.Collections;

public class tTarget_collection : MonoBehaviour {

	// SE用
	private gameSE audioScript;
	private bool enableBool;

	// Use this for initialization
	public void Start () {
		enableBool = true;
		// 音のスクリプト
		audioScript = (gameSE) GameObject.Find("SoundClip").GetComponent(typeof(gameSE));
	}

	public virtual IEnumerator tapObject(string objName){
		// Names shorter than four characters make Substring throw; the rest of the name, such as
		// 12 in card12, is parsed only for card taps.
		string cardName = objName.Substring(0, 4);
		string cardNum = objName.Substring(4, objName.Length - 4);
		if (enableBool) {
			switch(cardName){
			case "card":
						if(!collectionScript.shousaiScr){
							StartCoroutine(((collectionScript)(GameObject.Find("collectionScript").GetComponent(typeof(collectionScript)))).cardAnimation(int.Parse(cardNum)));
						}
						break;
			case "but_":
				enableBool = false;
				audioScript.playSE ("com_back");
				StartCoroutine(((collectionScript)(GameObject.Find("collectionScript").GetComponent(typeof(collectionScript)))).cardReturn());
				// Taps stay blocked for 0.4 s while cardReturn runs, then are allowed again.
				yield return new WaitForSeconds(0.4f);
				enableBool = true;
				break;
			case "retu":
				enableBool = false;
				audioScript.playSE ("com_back");
				GameObject.Find("return").GetComponent<Animation>().Play("click");
				yield return new WaitForSeconds(0.6f);
				Application.LoadLevel ("map");
				break;
			default:
				// KEY WORD NOT DECLARED.
				break;
			}
		}
	}

	public virtual bool GetEnableBool(){
		return enableBool;
	}
	
}
