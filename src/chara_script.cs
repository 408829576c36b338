/*
 * Shows one pose object of the character at a time: every pose is hidden before another is
 * switched on. The attack pose is one of three, chosen at random and shown for 0.8 seconds before
 * the correct pose replaces it.
 */
using UnityEngine;
using System.Collections;

public class chara_script : MonoBehaviour {
	// カズくんの各PostGameObject
	public GameObject cDefault;
	public GameObject cAttack1;
	public GameObject cAttack2;
	public GameObject cAttack3;
	public GameObject cMiss;
	public GameObject cCorrect;
	public GameObject cFail;
	public GameObject cClear;
	// Use this for initialization
	public void Start () {
		// パーティクルの最前面
		((ParticleSystem)GameObject.Find("pKiran").GetComponent(typeof(ParticleSystem))).GetComponent<Renderer>().sortingOrder = 61;
		disablePose();
		cDefault.active = true;
	}
	// ポーズ入力
	public virtual IEnumerator changePose(string poseName){
		// 攻撃ポーズ時のランダム選択
		int RndPose = 0;
		GameObject PoseObj = null;

		// Hiding every pose first is what keeps only one visible after each case below.
		disablePose();
		switch(poseName){
		case "default":
			ablePose(cDefault);
			break;
		case "attack":
			// ランダムで攻撃ポーズ設定
			RndPose = Random.Range(0,3);
			// Range(0,3) with int bounds returns 0, 1 or 2, one for each attack pose.
			if(RndPose == 0){
				PoseObj = cAttack1;
			} else if(RndPose == 1){
				PoseObj = cAttack2;
			} else if(RndPose == 2){
				PoseObj = cAttack3;
			}
			ablePose(PoseObj);
			yield return new WaitForSeconds (0.8f);
			disablePose();
			ablePose(cCorrect);
			break;
		case "miss":
			ablePose(cMiss);
			break;
		case "correct":
			ablePose(cCorrect);
			break;
		case "fail":
			ablePose(cFail);
			break;
		case "clear":
			ablePose(cClear);
			break;
		// Unknown names leave every pose hidden, since disablePose already ran.
		default:
			// KEYWORD NOT FOUND
			break;
		}
	}
	// ポーズ無効化
	public virtual void disablePose(){
		Debug.Log("disablePose");
		cDefault.active = false;
		cAttack1.active = false;
		cAttack2.active = false;
		cAttack3.active = false;
		cMiss.active = false;
		cCorrect.active = false;
		cFail.active = false;
		cClear.active = false;
	}
	// ポーズ表示
	public virtual void ablePose(GameObject pose){
		pose.active = true;
	}
}
