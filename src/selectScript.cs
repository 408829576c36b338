/*
 * When the scene starts, fills the two character-name labels with localized strings read through
 * CaldarexAndroidPlugin. CharaName needs two entries that have TextMesh components.
 */
using UnityEngine;

[System.Serializable]
public class selectScript : MonoBehaviour {

	public GameObject[] CharaName;	// キャラクター名

	public selectScript()
	{
	}
	public virtual void  Start ()
	{
		((TextMesh)(CharaName[0].GetComponent (typeof(TextMesh)))).text = CaldarexAndroidPlugin.GetStringFromStringXML("character_boy");
		((TextMesh)(CharaName[1].GetComponent (typeof(TextMesh)))).text = CaldarexAndroidPlugin.GetStringFromStringXML("character_girl");
	}
	public virtual void  Update ()
	{
	}
	public virtual void  Main ()
	{
	}
}
