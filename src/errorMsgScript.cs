using UnityEngine;

/// <summary>
/// Opens the purchase window with the store's answer (error_msg0, 1, 3, 6 or 99 of the string
/// table); 99, bought, records the purchase for the selected slot.
/// </summary>
public class errorMsgScript : MonoBehaviour {
	public virtual void errorMsg(int msgNum){
		// 購入ウィンドウを開く
		Vector3 pos = GameObject.Find("Purchase").transform.position;
		pos.x = 0;
		GameObject.Find("Purchase").transform.position = pos;
		GameObject.Find("ErrorMsg").GetComponent<TextMesh>().text = CaldarexAndroidPlugin.GetStringFromStringXML("error_msg" + msgNum);
		if (msgNum == 99) PlayerPrefs.SetInt(PlayerPrefs.GetInt("selectKiroku") + "_purchase", 1);
	}
}
