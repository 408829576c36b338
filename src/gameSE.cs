/*
 * Maps a sound-effect name to one of the clips set on this component and hands it to the sound
 * component on the SoundClip object, which Start looks up. playSE needs Start to have run first.
 */
using UnityEngine;

public class gameSE : MonoBehaviour {
	
	/// <summary>
	/// Found in Start on the SoundClip object; playSE calls it for every request, including unknown
	/// names.
	/// </summary>
	sound audioScript;
	
	public AudioClip com_click;
	public AudioClip com_slice;
	public AudioClip com_back;
	public AudioClip title_start;
	public AudioClip map_start;
	public AudioClip map_notyet;
	public AudioClip map_chainbreak;
	public AudioClip map_landing;
	public AudioClip coll_drop;
	public AudioClip coll_jump;
	public AudioClip treasure_jump;
	public AudioClip treasure_normal;
	public AudioClip treasure_rare;
	public AudioClip treasure_super;
	public AudioClip treasure_sEffect;
	public AudioClip treasure_bump;
	public AudioClip game_dong;
	public AudioClip game_treasure;
	public AudioClip game_zanki;
	public AudioClip game_question;
	public AudioClip game_blowup;
	public AudioClip game_correct;
	public AudioClip game_orbclear;
	public AudioClip game_wrong;
	public AudioClip game_help;
	public AudioClip game_fail;
	public AudioClip game_clear;
	
	
	
	public void Start(){
		// The cast assumes SoundClip carries a sound component, and the lookup happens only once,
		// so the object must exist when this Start runs.
		audioScript = (sound) GameObject.Find("SoundClip").GetComponent(typeof(sound));
	}
	
	public virtual void playSE(string audioName)
	{
		// Starts null, so a name matching no case passes a null clip to playSound.
		AudioClip audioClip = null;
		// Case labels are the field names themselves, so adding a clip means adding both a field
		// and a case with the same text.
		switch(audioName){
			// 全体
		case "com_click":
			audioClip = com_click;
			break;
		case "com_slice":
			audioClip = com_slice;
			break;
		case "com_back":
			audioClip = com_back;
			break;

			// タイトル
		case "title_start":
			audioClip = title_start;
			break;

			// マップ
		case "map_start":
			audioClip = map_start;
			break;
		case "map_notyet":
			audioClip = map_notyet;
			break;
		case "map_chainbreak":
			audioClip = map_chainbreak;
			break;
		case "map_landing":
			audioClip = map_landing;
			break;
			
			// コレクション
		case "coll_drop":
			audioClip = coll_drop;
			break;
		case "coll_jump":
			audioClip = coll_jump;
			break;
		
			// 宝箱
		case "treasure_jump":
			audioClip = treasure_jump;
			break;
		case "treasure_normal":
			audioClip = treasure_normal;
			break;
		case "treasure_rare":
			audioClip = treasure_rare;
			break;
		case "treasure_super":
			audioClip = treasure_super;
			break;
		case "treasure_sEffect":
			audioClip = treasure_sEffect;
			break;
		case "treasure_bump":
			audioClip = treasure_bump;
			break;
			
			// バトル
		case "game_dong":
			audioClip = game_dong;
			break;
		case "game_treasure":
			audioClip = game_treasure;
			break;
		case "game_zanki":
			audioClip = game_zanki;
			break;
		case "game_question":
			audioClip = game_question;
			break;			
		case "game_blowup":
			audioClip = game_blowup;
			break;
		case "game_correct":
			audioClip = game_correct;
			break;
		case "game_orbclear":
			audioClip = game_orbclear;
			break;
		case "game_wrong":
			audioClip = game_wrong;
			break;
		case "game_help":
			audioClip = game_help;
			break;
		case "game_fail":
			audioClip = game_fail;
			break;
		case "game_clear":
			audioClip = game_clear;
			break;
			
		default:
			// KEYWORD NOT FOUND
			break;
		}
		// Plays the clip through sound.playSound, which plays it at a point near the main camera.
		audioScript.playSound (audioClip);
	}
}
