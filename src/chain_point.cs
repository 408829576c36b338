/*
 * Decides whether a player's daily login bonus is due, keeping the last-access day and month, a
 * first-access flag and a bonus flag in PlayerPrefs under keys prefixed by the player string.
 */
using UnityEngine;
using System;
using System.Text;

public class chain_point : MonoBehaviour {
	
	/*
	 * チェーンログインや連続日付ログインのチェック
	 * 現在は連続日付ログインのみ
	 */
	public virtual bool dailyBonus(string player) {
		string beforeMonth = PlayerPrefs.GetString (player+"_lastAccessMonth");
		int tempMonth;
		// With no stored month, the previous month is stored, so January falls back to 12.
		if (beforeMonth == string.Empty) {
			tempMonth = DateTime.Now.Month-1;
			if(tempMonth < 1) tempMonth = 12;
			PlayerPrefs.SetString (player+"_lastAccessMonth", tempMonth.ToString());
			beforeMonth = tempMonth.ToString();
		}
		
		// 一度ログインしているかどうか
		int isFirstAccess = PlayerPrefs.GetInt (player+"_firstTimeAccess");
		if(isFirstAccess == 0){
			PlayerPrefs.SetString (player+"_lastAccessDay", DateTime.Now.Day.ToString());
			PlayerPrefs.SetString (player+"_lastAccessMonth", DateTime.Now.Month.ToString());
			PlayerPrefs.SetInt (player+"_firstTimeAccess", 1);
		}
		
		// 日付によるボーナスフラグ確認
		int dailyBonusFlag = PlayerPrefs.GetInt (player+"_dailybonusFlag");
		
		if(dailyBonusFlag == 0){
			string beforeDay = PlayerPrefs.GetString (player+"_lastAccessDay");
			string todayHour = DateTime.Now.Hour.ToString();
			string today = DateTime.Now.Day.ToString();
			string thisMonth = DateTime.Now.Month.ToString();
			// A January visit after any stored month above 1 counts as a new day; otherwise a
			// later day number or a later month does.
			bool isTodayLogin = false;
			
			// もし年を跨いだ場合
			if(int.Parse(thisMonth) == 1 && int.Parse(beforeMonth) > 1){
				isTodayLogin = true;
			}else if(int.Parse(beforeDay) < int.Parse(today)){
				isTodayLogin = true;
			}else if(int.Parse(beforeMonth) < int.Parse(thisMonth)){
				isTodayLogin = true;
			} else isTodayLogin = false;
			
			//ログインボーナスを発行
			if( (int.Parse(todayHour) > 7) && (isTodayLogin != false) ){
				// Granted only from hour 8 on; the flag set here makes every later call return
				// true without checking dates.
				PlayerPrefs.SetInt (player+"_dailybonusFlag", 1);
				return true;
			}else return false;
		}
		return true;
	}
}
