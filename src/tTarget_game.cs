/*
 * Routes taps in the battle scene by the static stagePhase: answer choices in game, the quit
 * button in fin, and onigiri objects or the quit button in miss. The static enableClick gates
 * every tap. Answers play a slash effect, clear enableClick and then call gameScript's
 * correctAnswer or wrongAnswer, with the right choice read from gameScript's static fields.
 */
using UnityEngine;
using System.Collections;

public class tTarget_game : MonoBehaviour {
	private GameObject slash;
	
	// 書き換え可能なパブリック変数
	public static bool enableClick;
	/// <summary>
	/// Both statics are shared by every instance, and Start resets them to game and false, so taps
	/// are ignored until enableClick is set true elsewhere or by onigiriBurst.
	/// </summary>
	public static string stagePhase;
	// どの音源ソースから読みだすかを決める用に変数を使用。
	private voiceTable audioScript;
	private gameSE audioSE;

	// ぽスきーです
	private bool PauseFlg;

	// Use this for initialization
	public void Start () {
		slash = GameObject.Find ("slash");
		
		// タップEnableの判定
		stagePhase = "game";
		enableClick = false;
		PauseFlg = false;
		
		// SE用に
		audioScript = (voiceTable) GameObject.Find("SoundClip").GetComponent(typeof(voiceTable));
		audioSE = (gameSE) GameObject.Find("SoundClip").GetComponent(typeof(gameSE));		
	}

	public virtual void tapObject(string objName){
		// タッチ判定Enableであれば、
		if (enableClick) {
			// switchで分岐。 ステージのフェーズで分けてです
			switch (stagePhase) {
				case "game":
					// Names shorter than six characters make Substring throw here, as names
					// shorter than seven do in the miss phase.
					if (objName.Substring (0, 6) == "chosen")			clickChosen (objName);
					break;
				case "fin":
					if (objName == "but_quit_ani")						StartCoroutine (returnMap());
					break;
				case "miss":
					if (objName.Substring (0, 7) == "onigiri")			StartCoroutine (onigiriBurst(GameObject.Find(objName)));
					if (objName == "but_quit_ani")						StartCoroutine (returnGame());
					break;
				default:
					// KEYWORD NOT FOUND
					break;
			}
		}
	}

	// 正誤問題の解答クリック時の処理
	public virtual void clickChosen(string objName){
		// 斬撃エフェクトの発動
		slashAnimate(GameObject.Find(objName));
		// 入力したオブジェクトを判定。そこから数字に変換し、もう少し下で正答判定させる。
		string chosenNum = objName.Substring (6,1);
		int bossID = gameScript.bossBool;
		int valueAnswer = 0;
		// chosenNum is the seventh character of the name, so chosen2 gives 2, which picks
		// valueAnswer2 and is compared with gameScript.rightChoice.
		switch (chosenNum) {
			case "1":	valueAnswer = gameScript.valueAnswer1;	break;
			case "2":	valueAnswer = gameScript.valueAnswer2;	break;
			case "3":	valueAnswer = gameScript.valueAnswer3;	break;
			default:	// KEYWORD NOT FOUND
				break;
		}

		// たっぷされたやつが、って判定
		if (int.Parse (chosenNum) == gameScript.rightChoice){
			// A bossID of 6 skips the character pose change, but the answer is still handled.
			if(bossID != 6){
				// 正解のポーズをためす
				StartCoroutine(((chara_script) GameObject.Find("kazu").GetComponent(typeof(chara_script))).changePose("attack"));
			}
			enableClick = false;
			StartCoroutine(((gameScript) GameObject.Find("gameScript").GetComponent(typeof(gameScript))).correctAnswer(int.Parse (chosenNum)));
		}else{
			if(bossID != 6){ 
				StartCoroutine(((chara_script) GameObject.Find("kazu").GetComponent(typeof(chara_script))).changePose("miss"));
			}
			// 不正解の音を鳴らす
			audioSE.playSE("game_wrong");
			enableClick = false;
			StartCoroutine(((gameScript) GameObject.Find("gameScript").GetComponent(typeof(gameScript))).wrongAnswer());
		}
	}

	// おにぎるーーーん！してます
	public virtual IEnumerator onigiriBurst(GameObject obj){
		// タッチ判定Disable
		enableClick = false;
		slashAnimate(obj);
		yield return new WaitForSeconds(0.1f);
		// enableClick is set true right after onigiri is started, without waiting for it to
		// finish.
		StartCoroutine(((gameScript) GameObject.Find("gameScript").GetComponent(typeof(gameScript))).onigiri (obj));
		// タッチ判定Enable
		enableClick = true;
	}

	// 換言すると、リトライボタンを押した時のやつです
	public virtual IEnumerator returnGame(){
		// ループ防止の為に、タッチ判定Disable
		enableClick = false;
		audioSE.playSE("com_back");
		GameObject.Find("but_quit_ani").GetComponent<Animation>().Play("click");
		yield return new WaitForSeconds(0.6f);
		StartCoroutine(((gameScript) GameObject.Find("gameScript").GetComponent(typeof(gameScript))).missEnd());
	}

	// mobV2: ついに直接スクリプトからminisトンを呼び出してみる
	public virtual void returnGameBack(){
		if (enableClick) {
			enableClick = false;
			audioSE.playSE("com_back");
			StartCoroutine(((gameScript) GameObject.Find("gameScript").GetComponent(typeof(gameScript))).missEnd());
			// ガードを解除して、またミス状態へ
			Destroy (GameObject.Find("miss_set"));
			// miss_set is replaced by a new empty object of the same name under miss, at local
			// origin, which drops any children it held.
			GameObject missSet = new GameObject();
			missSet.name = "miss_set";
			missSet.transform.parent = GameObject.Find ("miss").transform;
			missSet.transform.localPosition = new Vector3 (0,0,0);
		}
	}

	public virtual IEnumerator returnMap(){
		// ループ防止の為に、タッチ判定Disable
		enableClick = false;
		audioSE.playSE("com_back");
		GameObject.Find("but_quit_ani").GetComponent<Animation>().Play("click");
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel ("map");
	}

	public virtual void slashAnimate(GameObject setPosition){
		audioSE.playSE("com_slice");

		// The slash effect moves to the tapped object and is drawn at sorting order 100 before its
		// trigger fires.
		slash.transform.position = setPosition.transform.position;
		((Animator)slash.GetComponent(typeof(Animator))).GetComponent<Renderer>().sortingOrder = 100;
		((Animator)slash.GetComponent(typeof(Animator))).SetTrigger("slash");
	}

	// ぽずな
	public virtual bool GetPauseFlg(){
		// Each call returns the current flag and flips it, so calls alternate false, true, false,
		// starting from the false set in Start.
		bool p;
		if (PauseFlg) {
			p = true;
			PauseFlg = false;
		} else {
			p = false;
			PauseFlg = true;
		}
		return p;
	}

	// ぽずな
	public virtual string GetStagePhase(){
		return stagePhase;
	}
}
