/*
 * Fades this object's material alpha step by step; Start runs a fade-out drawn at sorting order
 * 100, after which the object is moved to x 1000.
 */
using UnityEngine;
using System.Collections;

public class blackTrans : MonoBehaviour {
	public void Start(){
		// Z軸の最前面
		gameObject.GetComponent<Renderer>().sortingOrder = 100;
		StartCoroutine(fadeInOut(10, 0.5f, false));
	}

	public virtual IEnumerator fadeInOut(float step, float sec, bool fadeIn)
	{
		float alphaValue;
		Vector3 startPos = transform.localPosition;
		startPos.x = 0;
		transform.localPosition = startPos;
		for (var n = 1; n < step + 1; n++)
		{
			// fadeIn
			if(fadeIn){
				alphaValue = n / step;
			}
			// fadeOut
			else{
				// With step 10, n runs 1 to 10, so alpha goes 0.9 down to 0; each wait is
				// sec*0.6/step, which is 0.03 s for sec 0.5.
				alphaValue = 1 - n / step;
			}
			Color shadowColor = gameObject.GetComponent<Renderer>().material.color;
			shadowColor.a = alphaValue;
			gameObject.GetComponent<Renderer>().material.color = shadowColor;
			yield return new WaitForSeconds((sec * 0.6f) / step);
		}
		if(!fadeIn){
			Vector3 endPos = transform.localPosition;
			endPos.x = 1000;
			transform.localPosition = endPos;
		}
		yield break;
	}
}
