/*
 * Picks random card IDs from three ranges and records unlocked cards in PlayerPrefs under keys
 * built from kiroku and the card ID. Start must run cardTNum first, since it sets the range sizes
 * that pickCard reads.
 */
using UnityEngine;

public class card : MonoBehaviour {
	private System.Object cardTotalNum;
	private int nCard;
	private int rCard;
	private int sCard;
	// Use this for initialization
	public void Start () {
		cardTotalNum = cardTNum();
	}	
	// カードの枚数を取得
	public virtual int[] cardTNum(){
		nCard = 25;
		rCard = 9;
		sCard = 5;
		return new int[] {nCard, rCard, sCard, 9, 4, 52}; // 最後は全カード枚数
	}
	// カードのランダム取得
	public virtual int pickCard(){
		// Range(0,20) gives 0..19: values 0-14 (15 of 20) pick from 1..25, values 15-18 pick from
		// 301..309, and 19 picks from 501..505, given the sizes cardTNum sets.
		int cardType = UnityEngine.Random.Range (0, 20);
		int cardID;
		if (cardType < 15) {
			cardID = UnityEngine.Random.Range (1, nCard+1);
		} else if(14 < cardType && cardType < 19) {
			cardID = UnityEngine.Random.Range (301, rCard + 301);
		} else {
			cardID = UnityEngine.Random.Range (501, sCard + 501);
		}
		return cardID;
	}
	// カードを保存
	public virtual bool saveCard(int kiroku, int cardNo){
		bool bl;
		// カードを追加していい場合（カード既存でなければ）
		if(checkCard(kiroku, cardNo)){
			PlayerPrefs.SetInt(kiroku + "_card" + cardNo, 1);
			bl = true;
		} else bl = false;
		return bl;
	}
	// カードチェック
	public virtual bool checkCard(int kiroku, int cardNo){
		bool bl;
		int cv = cardValue(kiroku, cardNo);
		if(cv > 0){
			bl = false;
		} else bl = true;
		return bl;
	}
	// 各カードの解禁状態を確認
	public virtual int cardValue(int kiroku, int cardNo){
		return PlayerPrefs.GetInt(kiroku + "_card" + cardNo);
	}
}
