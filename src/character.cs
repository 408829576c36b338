/*
 * Switches between an idle and a slash pose object, firing the slash Animator trigger when slash
 * is shown; other names change nothing.
 */
using UnityEngine;

public class character : MonoBehaviour
{
	public GameObject idle;
	public GameObject slash;
	
	public void Start(){
		init();
	}
	
	public virtual void init(){
	}

	public virtual void changePose(string poseName){
		switch(poseName){
		case "idle":
			idle.active = true;
			slash.active = false;
			break;
		case "slash":
			idle.active = false;
			slash.active = true;
			((Animator)slash.GetComponent(typeof(Animator))).SetTrigger("slash");
			break;
		default:
			break;
		}
	}
}
