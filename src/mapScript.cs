/*
 * Builds the stage-map screen for the save slot stored in PlayerPrefs "selectKiroku". Start calls
 * readData first, because every later step reads the slot number and the static stageArray that it
 * fills. The other steps then set the boss icons, clear marks, infinite-chest icon, new and
 * limited card icons, and the daily-bonus sequence. Stages 1 to 36 are grouped four to a dan, so
 * dan n covers stages 4n-3 to 4n. Objects are shown or hidden by moving their local or world x
 * rather than by activating them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class mapScript : MonoBehaviour {
	public Sprite[] numSprite = new Sprite[10];				// ステージの数値画像
	public Sprite[] bossSprite = new Sprite[11];			// ボスの画像

	public static bool debugPurchase = false;				// DEBUG:購入情報
	/// <summary>
	/// Holds one progress value per stage. readData fills indexes 1 to 36, and this class never
	/// writes index 0.
	/// </summary>
	public static int[] stageArray = new int[37];			// ステージの進行度強制的に開く
	public static int maxStage = 0;							// 開いている最大のステージ
	
	int selectKiroku;										// 選択している記録
	public int debugBossOpen = 0;							// DEBUG:ボス戦を開く
	
	// 特別アイコン系
	public static bool mugenIcon = false;					// 無限宝箱のアイコン
	public	Sprite treasureClose;
	public	Sprite treasure2Close;
	public	Sprite treasureOpen;
	public	Sprite treasure2Open;

	bool OpenDailyBonusFlg = false;

	gameSE audioScript;
	public GameObject kakin_MainMessage;
	public GameObject[] kakin_messages;

	// ##### OVERRIDABLE VIRTUAL ##################################
	virtual public void Start(){
		// The SoundClip object must exist in the scene. Its gameSE component is used later by
		// dailyBonusFun.
		audioScript = (gameSE)GameObject.Find("SoundClip").GetComponent(typeof(gameSE));
		readData();
		setStage();
		mugenMode();
		checkNewCard();
		checkGenteiCard();
		StartCoroutine(dailyBonusFun());
		// ステージが開いたばかりなら演出
		if(PlayerPrefs.GetInt("openNewStage") > 0) StartCoroutine(particleShadowBurst(GameObject.Find("iconAni_"+PlayerPrefs.GetInt("currentDan"))));
	}
	/// <summary>
	/// Every key written here uses the prefix "1_", so only slot 1 is reset, whatever slot is
	/// selected.
	/// </summary>
	virtual public void debugData(){		// データ削除
		PlayerPrefs.SetInt(1+"_Stage1", 0);
		PlayerPrefs.SetInt(1+"_Stage2", 0);
		PlayerPrefs.SetInt(1+"_Stage3", 0);
		PlayerPrefs.SetInt(1+"_Stage4", 0);
		PlayerPrefs.SetInt(1+"_Stage5", 0);
		PlayerPrefs.SetInt(1+"_Stage6", 0);
		PlayerPrefs.SetInt(1+"_Stage7", 0);
		PlayerPrefs.SetInt(1+"_Stage8", 0);
		PlayerPrefs.SetInt(1+"_Stage9", 0);
		PlayerPrefs.SetInt(1+"_Stage10", 0);
		PlayerPrefs.SetInt(1+"_Stage11", 0);
		PlayerPrefs.SetInt(1+"_Stage12", 0);
		PlayerPrefs.SetInt(1+"_Stage13", 0);
		PlayerPrefs.SetInt(1+"_Stage14", 0);
		PlayerPrefs.SetInt(1+"_Stage15", 0);
		PlayerPrefs.SetInt(1+"_Stage16", 0);
		PlayerPrefs.SetInt(1+"_Stage17", 0);
		PlayerPrefs.SetInt(1+"_Stage18", 0);
		PlayerPrefs.SetInt(1+"_Stage19", 0);
		PlayerPrefs.SetInt(1+"_Stage20", 0);
		PlayerPrefs.SetInt(1+"_Stage21", 0);
		PlayerPrefs.SetInt(1+"_Stage22", 0);
		PlayerPrefs.SetInt(1+"_Stage23", 0);
		PlayerPrefs.SetInt(1+"_Stage24", 0);
		PlayerPrefs.SetInt(1+"_Stage25", 0);
		PlayerPrefs.SetInt(1+"_Stage26", 0);
		PlayerPrefs.SetInt(1+"_Stage27", 0);
		PlayerPrefs.SetInt(1+"_Stage28", 0);
		PlayerPrefs.SetInt(1+"_Stage29", 0);
		PlayerPrefs.SetInt(1+"_Stage30", 0);
		PlayerPrefs.SetInt(1+"_Stage31", 0);
		PlayerPrefs.SetInt(1+"_Stage32", 0);
		PlayerPrefs.SetInt(1+"_Stage33", 0);
		PlayerPrefs.SetInt(1+"_Stage34", 0);
		PlayerPrefs.SetInt(1+"_Stage35", 0);
		PlayerPrefs.SetInt(1+"_Stage36", 0);
	}
	virtual public void readData(){			// データ読み込み
		// 記録番号とキャラクターを取得
		selectKiroku = PlayerPrefs.GetInt("selectKiroku");
		int gender = PlayerPrefs.GetInt(selectKiroku.ToString()+"_genderUser");
		GameObject characterObj = null;
		// A gender value of 1 loads Kmaru. Any other value, including 0 from a missing key, loads
		// Kzha.
		if(gender == 1) characterObj = (GameObject)Instantiate(Resources.Load("character/Kmaru"));
		else characterObj = (GameObject)Instantiate(Resources.Load("character/Kzha"));

		// Setting the parent keeps the world position, so the next line zeroes localPosition to
		// put the character exactly on CharaPos.
		characterObj.transform.parent = GameObject.Find("CharaPos").transform;
		characterObj.transform.localPosition = new Vector3(0,0,0);

		// ステージ情報を取得
		maxStage = 1;
		// Keys take the form "<slot>_Stage<i>". A missing key reads as 0, which the rest of the
		// class treats as a stage with no progress.
		for(int i=1;i<37;i++) stageArray[i] = PlayerPrefs.GetInt(selectKiroku.ToString()+"_Stage"+i);
		
		// 現在の段情報を取得 又は ダイレクトジャンプ
		int currentDan = PlayerPrefs.GetInt("currentDan");
		// This runs inside readData, so the dan view may already be set up before setStage and
		// mugenMode run.
		jumpTo(currentDan);
	}
	// 新カード・限定カードのアイコンチェック
	virtual public void checkNewCard(){
		int atamaNew	= PlayerPrefs.GetInt(selectKiroku.ToString()+"_ownNewCard");
		// When the new-card count is above zero, cNew moves to x = -0.51. Otherwise it stays where
		// the scene placed it.
		if(atamaNew	> 0) {
			Vector3 objCT = GameObject.Find("cNew").transform.localPosition;
			objCT.x = -0.51f;
			GameObject.Find("cNew").transform.localPosition = objCT;
		}
	}
	virtual public void checkGenteiCard(){
		int c1 = PlayerPrefs.GetInt(selectKiroku.ToString()+"_correct");
		int c2 = PlayerPrefs.GetInt(selectKiroku.ToString()+"_wrong");
		// Adds correct and wrong answers to give the total number of answers for the slot.
		int cC = c1 + c2;
		int gentei1 = PlayerPrefs.GetInt(selectKiroku.ToString()+"_card701");		// ビギナー
		int gentei2 = PlayerPrefs.GetInt(selectKiroku.ToString()+"_card702");		// ベテラン
		int gentei3 = PlayerPrefs.GetInt(selectKiroku.ToString()+"_card703");		// エキスパ
		int gentei4 = PlayerPrefs.GetInt(selectKiroku.ToString()+"_card704");		// マスター

		// The flag is set if any threshold is reached while its card is still unowned. For
		// example, a total of 650 with card701 = 1 and card702 = 0 sets it through the 600 check.
		bool flgG = false;
		if(cC >= 200  && gentei1 == 0) flgG = true;
		if(cC >= 600  && gentei2 == 0) flgG = true;
		if(cC >= 1200 && gentei3 == 0) flgG = true;
		if(cC >= 2000 && gentei4 == 0) flgG = true;

		// NEWアイコンをだす
		if(flgG) {
			Vector3 objCT = GameObject.Find("genteiCard").transform.localPosition;
			objCT.x = -0.19f;
			GameObject.Find("genteiCard").transform.localPosition = objCT;
		}
	}
	
	// デイリーボーナスアニメ
	virtual public IEnumerator dailyBonusFun() {
		// The rest of the sequence plays only when chain_point.dailyBonus returns true for this
		// slot.
		bool dBtrue = GameObject.Find("Script_DB").GetComponent<chain_point>().dailyBonus(selectKiroku.ToString());
		if(dBtrue){
			PlayerPrefs.SetInt("bossCard",0);		// ボスカードないよ
			// ブラインを消す
			Vector3 blind = GameObject.Find("DailyBonusScreen").transform.localPosition;
			blind.x = 0;
			GameObject.Find("DailyBonusScreen").transform.localPosition = blind;
			// The blind is moved in first, and the smoke and chest follow 0.6 s later.
			yield return new WaitForSeconds(0.6f);

			// 忍器具だし
			audioScript.playSE("game_blowup");
			GameObject dbP = GameObject.Find("ParticleDBonusSmoke");
			// Sorting order 110 draws the smoke above the map layers. For example, clear rings use
			// -14 and the shadow burst uses 100.
			dbP.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 110;
			dbP.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.05f);

			// デイリーボーナス宝箱出してバウンド&ポインド移動
			Vector3 chest = GameObject.Find("DBanimation").transform.localPosition;
			chest.x = 0;
			GameObject.Find("DBanimation").transform.localPosition = chest;
			GameObject.Find("DBanimation").GetComponent<Animation>().Play("dbanimation");
			GameObject.Find("KIRAKIRA").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 110;

			// The flag is set only after both waits and after the chest animation has started.
			// Until then, GetOpenDailyBonus returns false.
			OpenDailyBonusFlg = true;
		}
	}

	virtual public bool GetOpenDailyBonus() {
		return OpenDailyBonusFlg;
	}
	
	// 段ステージを設定(現在の段の記録)
	virtual public void setStage(){
		// 購入たんだみたいな	
		int purchase = PlayerPrefs.GetInt(selectKiroku.ToString()+"_purchase");
		// Only a stored value of exactly 1 counts as purchased. setDan reads this static when
		// choosing whether to show the lock objects.
		if(purchase == 1) debugPurchase = true;
		else			  debugPurchase = false;

		// ボスアイコン、クリア
		int fA;
		// Handles dans 1 to 9. Each dan's boss stage is its fourth stage, i*4, so for i = 3 it
		// checks stage 12 and uses bossSprite[3]. findAllClear(i) then adds a clear mark to
		// iconAni_i.
		for(int i=1; i<10; i++){
			// ボスアイコン
			fA = getBossFace(i*4);				// ボス顔
			if(fA > 0) GameObject.Find("m_boss_s_"+i).GetComponent<SpriteRenderer>().sprite = bossSprite[i];

			// ステージクリアしてます
			if(findAllClear(i)) clearSign(GameObject.Find("iconAni_"+i),-14);			// 1段をクリアしています
		}
	}

	// 無限宝箱のチェック
	virtual public void mugenMode(){
		// 全制覇してます
		int chestOpen = 0;
		// Each stage adds 0 to 2 through getBossFace, so the sum is at most 72. Exceeding 71
		// therefore requires all 36 stages to have the value 3.
		for(int i=1;i<37;i++){
			int cM = getBossFace(i);
			chestOpen += cM;
		}
		if(chestOpen > 71){
			mugenIcon = true;
			Destroy(GameObject.Find("fuin"));				// ステージ有限ラベルを削除
			Vector3 mugenC = GameObject.Find("mugen_chest").transform.localPosition;
			mugenC.x = 1;
			GameObject.Find("mugen_chest").transform.localPosition = mugenC;
			// Uses the eleventh sprite, index 10, so bossSprite needs all 11 entries filled.
			GameObject.Find("icon_mugen_s").GetComponent<SpriteRenderer>().sprite = bossSprite[10];			// 名前を直接設定したいので
		}
	}
	
	/////////////////////////////////////////////////////////////////////////
	// 各関数
	/////////////////////////////////////////////////////////////////////////
	
	// ** 段がクリアかどうか(引数：段ナンバー)
	virtual public bool findAllClear(int danNum){
		bool clear = false;
		// Dan 2 checks stages 5, 6, 7 and 8. All four must be above 2, and a single stage at 2 or
		// lower leaves the dan uncleared.
		if( stageArray[danNum*4-3] > 2 && stageArray[danNum*4-2] > 2 && stageArray[danNum*4-1] > 2 && stageArray[danNum*4-0] > 2 ) clear = true;
		else clear = false;
		return clear;
	}
	
	// ** クリアマーク表示(アイコンオブジェクト,レイヤー番号)
	virtual public void clearSign(GameObject iconObj, int layerNum){
		
		// Clones the scene's ClearIcon template. Its spawn position is overwritten two lines
		// later.
		GameObject cIcon = (GameObject)Instantiate(GameObject.Find("ClearIcon"), new Vector3(1,1,1), Quaternion.identity);
		// The clone has no parent yet, so assigning the icon's world position to localPosition
		// places it there. Reparenting then keeps that world position. Every child of the clone
		// needs a SpriteRenderer, because the ring loop sets each child's sorting order.
		cIcon.transform.localScale = iconObj.transform.localScale;
		// アイコンオブジェクトの位置にもってくる
		cIcon.transform.localPosition = iconObj.transform.position;
		// アイコンオブジェクトの子供にする
		cIcon.transform.parent = iconObj.transform;
		// 名前もアイコンに近いのにする
		cIcon.name = iconObj.name + "clear";
		// リングどん
		foreach(Transform obj in cIcon.transform) obj.GetComponent<SpriteRenderer>().GetComponent<Renderer>().sortingOrder = layerNum;				// レイヤーを下げる
	}
	
	// ** クリアマークを削除(段の番号)
	virtual public void destroyClearSign(int dNum){
		// Finds the mark by name, which is the icon name plus "clear" as clearSign sets it, for an
		// icon named map_koma<dNum>.
		Destroy(GameObject.Find("map_koma"+dNum+"clear"));
	}
	
	// ** 顔表示状況を得る1:笑 2:泣 0:非表示
	virtual public int getBossFace(int bossNum){
		int bossF = 0;
		// Only values 3 and 2 show a face. Values 0, 1 and anything else return 0.
		if(stageArray[bossNum] == 3) bossF = 2;
		else if(stageArray[bossNum] == 2) bossF = 1;
		else bossF = 0;
		return bossF;
	}

	// 指定の段にジャンプ
	virtual public void jumpTo(int openDan) {
		// 段がない場合、そのままというか全部初期化になる
		if(openDan == 99) openDan = 0;
		// A dan of 99 is treated as 0. Zero or negative values leave the map untouched, with no
		// dan set and no jump.
		if(openDan > 0) {
			// The static tempDan is set before setDan runs and before ninjaJump starts on
			// tTarget_map.
			tTarget_map.tempDan = openDan;
			setDan(openDan);
			StartCoroutine( GameObject.Find("tTarget_map").GetComponent<tTarget_map>().ninjaJump(new Vector3(14,-14.5f,0), new Vector3(1.6f,1.6f,1.6f)) );
		}
	}
	
	// ** 段の設定(段ナンバー)
	virtual public void setDan(int selectDan){
		// 段数を設定
		Vector3 dPos = GameObject.Find("DanStage").transform.position;
		dPos.x = 0;
		GameObject.Find("DanStage").transform.position = dPos;
		// numSprite is indexed by the dan number, and its declared 10 entries cover dans 0 to 9.
		GameObject.Find("danT").GetComponent<SpriteRenderer>().sprite = numSprite[selectDan];

		// セレクトボタンの設定
		int _s;
		int _sN;
		int face;
		for(int i=1; i<5; i++){
			// Converts button i into a stage number. For dan 3, buttons 1 to 4 map to stages 9 to
			// 12.
			_s = i + (selectDan-1)*4;
			
			// ** セレクトボタンの段を移動
			if(stageArray[_s] > 0){
				// 見えるようにする：ポインドで隠すんだけど
				Vector3 selectT = GameObject.Find("m"+i+"_s").transform.localPosition;
				// Any stage value above 0 moves m<i>_s to x = -1000. A value of 0 brings it back
				// to x = 0.
				selectT.x = -1000;
				GameObject.Find("m"+i+"_s").transform.localPosition = selectT;
			}else{
				// 見えなく
				Vector3 selectT = GameObject.Find("m"+i+"_s").transform.localPosition;
				selectT.x = 0;
				GameObject.Find("m"+i+"_s").transform.localPosition = selectT;
			}
			
			
			// ** ステージの状態
			_sN = stageArray[_s];
			// A value of 2 opens the first chest only, and 3 opens both. Button 4 uses the
			// treasure2 sprites for its second chest.
			if(_sN == 2){		// 1ラウンド目クリアで宝箱を開く
				GameObject.Find("m"+i+"_1chest").GetComponent<SpriteRenderer>().sprite = treasureOpen;
				if(i == 4) GameObject.Find("m"+i+"_2chest").GetComponent<SpriteRenderer>().sprite = treasure2Close;
				else	   GameObject.Find("m"+i+"_2chest").GetComponent<SpriteRenderer>().sprite = treasureClose;
			}else if(_sN == 3){	// クリア後は2ラウンドも開く
				GameObject.Find("m"+i+"_1chest").GetComponent<SpriteRenderer>().sprite = treasureOpen;
				if(i == 4) GameObject.Find("m"+i+"_2chest").GetComponent<SpriteRenderer>().sprite = treasure2Open;
				else 	   GameObject.Find("m"+i+"_2chest").GetComponent<SpriteRenderer>().sprite = treasureOpen;
			}else{			// クリアしてない
				GameObject.Find("m"+i+"_1chest").GetComponent<SpriteRenderer>().sprite = treasureClose;
				if(i == 4) GameObject.Find("m"+i+"_2chest").GetComponent<SpriteRenderer>().sprite = treasure2Close;
				else	   GameObject.Find("m"+i+"_2chest").GetComponent<SpriteRenderer>().sprite = treasureClose;
			}
			
			// ** ボス状態
			face = getBossFace(_s);
			// Both objects are named by the dan, not the stage, so each pass overwrites the last.
			// The fourth stage alone decides the final placement. For example, stage 4 at 0 leaves
			// the face at x = 0 and the boss at x = -100, even if stages 1 to 3 are cleared.
			if(face > 0){
				Vector3 bossP = GameObject.Find("map_boss_"+selectDan).transform.localPosition;
				bossP.x = 0;
				GameObject.Find("map_boss_"+selectDan).transform.localPosition = bossP;
				// 顔を移動
				Vector3 bossFace = GameObject.Find("map_boss_s_"+selectDan).transform.localPosition;
				bossFace.x = -100;
				GameObject.Find("map_boss_s_"+selectDan).transform.localPosition = bossFace;
			}else{
				Vector3 bossFace = GameObject.Find("map_boss_s_"+selectDan).transform.localPosition;
				bossFace.x = 0;
				GameObject.Find("map_boss_s_"+selectDan).transform.localPosition = bossFace;
				Vector3 bossP = GameObject.Find("map_boss_"+selectDan).transform.localPosition;
				bossP.x = -100;
				GameObject.Find("map_boss_"+selectDan).transform.localPosition = bossP;
			}

		}
		// 1段はポインド
		// Button 1 is always moved to x = -1000 after the loop, whatever its stage progress.
		Vector3 b1 = GameObject.Find("m1_s").transform.localPosition;
		b1.x = -1000;
		GameObject.Find("m1_s").transform.localPosition = b1;
		
		// レベルオブジェクトを表示する
		if((selectDan > 3 && !debugPurchase)){
			// レベルオブジェクト
			int l1 = 0;
			// For dan 4 and above without a purchase, the three lock objects come to x = 0.
			// Otherwise they go to x = 1000.
			Vector3 level2 = GameObject.Find("m_lock_2").transform.localPosition;
			level2.x = l1;
			GameObject.Find ("m_lock_2").transform.localPosition = level2;
			int l2 = 0;
			Vector3 level3 = GameObject.Find("m_lock_3").transform.localPosition;
			level3.x = l2;
			GameObject.Find ("m_lock_3").transform.localPosition = level3;
			int l3 = 0;
			Vector3 level4 = GameObject.Find("m_lock_4").transform.localPosition;
			level4.x = l3;
			GameObject.Find ("m_lock_4").transform.localPosition = level4;
		}else{
			// 見えなく
			int l1 = 1000;
			Vector3 level2 = GameObject.Find("m_lock_2").transform.localPosition;
			level2.x = l1;
			GameObject.Find ("m_lock_2").transform.localPosition = level2;
			int l2 = 1000;
			Vector3 level3 = GameObject.Find("m_lock_3").transform.localPosition;
			level3.x = l2;
			GameObject.Find ("m_lock_3").transform.localPosition = level3;
			int l3 = 1000;
			Vector3 level4 = GameObject.Find("m_lock_4").transform.localPosition;
			level4.x = l3;
			GameObject.Find ("m_lock_4").transform.localPosition = level4;
		}
	}
	
	virtual public IEnumerator particleShadowBurst(GameObject posObj){
		// Waits 0.6 s before playing the burst.
		yield return new WaitForSeconds(0.6f);
		
		GameObject pSB = GameObject.Find("ParticleShadowBurst");
		// The icon's world position is assigned as the particle's local position.
		pSB.transform.localPosition = posObj.transform.position;
		pSB.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 100;
		pSB.GetComponent<ParticleSystem>().Play();
		// Clears the flag so that the burst plays only once for each time openNewStage is set.
		PlayerPrefs.SetInt("openNewStage",0);
	}
	
	// ** 段の再設定(段ナンバー)
	virtual public void resetDan(int selectDan){
		// 顔をリセット
		Vector3 bossFace = GameObject.Find("map_boss_s_"+selectDan).transform.localPosition;
		bossFace.x = -100;
		GameObject.Find("map_boss_s_"+selectDan).transform.localPosition = bossFace;
		// ボスをリセット
		Vector3 bossP = GameObject.Find("map_boss_"+selectDan).transform.localPosition;
		bossP.x = -100;
		GameObject.Find("map_boss_"+selectDan).transform.localPosition = bossP;
	}

	virtual public void Main(){
	}
}
