// Stand-in for the Unity scene files and the two character prefabs, which are not in src/: what
// Unity reads from them for this project's scripts (which object carries which script, and the
// inspector references), nothing more. Every other object is a blank placeholder made by Find.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.Register("title", () => {
			Target<tTarget_title>("Main Camera");
			Add<chain_point>("Script_DB");
			// 言語IDごとのタイトル画像（0 英語, 1 日本語）
			Add<title>("TitleScript", t => { t.TitleGo = GameObject.Find("Title"); t.TitleSpr = new Sprite[2]; t.SubTitle = GameObject.Find("SubTitle"); });
		});
		Engine.Register("select", () => {
			Target<tTarget_select>("Main Camera");
			Add<flurryEvent>("FlurryEvent");
			Add<selectScript>("selectScript", s => s.CharaName = new[] { GameObject.Find("CharaName_boy"), GameObject.Find("CharaName_girl") });
		});
		Engine.Register("map", () => {
			Target<tTarget_map>("Main Camera");
			Add<flurryEvent>("FlurryEvent");
			Add<chain_point>("Script_DB");
			Add<iap>("iapScript");
			Add<fs_IABUIManager>("GoogleIAB");
			Add<GoogleIABEventListener>("GoogleIAB");
			Add<errorMsgScript>("ErrorMsg");
			Add<ConnectButton>("but_buy", b => { b.androidApp = true; b.connectBuy = true; });
			Add<ConnectButton>("but_r", b => { b.androidApp = true; b.connectRestore = true; });
			Add<ConnectButton>("link01", b => { b.androidApp = true; b.link01 = true; });
			Add<ConnectButton>("link02", b => { b.androidApp = true; b.link02 = true; });
			Add<ConnectButton>("but_appstore", b => b.connectLink = true);
			Add<mapScript>("ScriptMap");
		});
		Engine.Register("shugyou", () => {
			Target<tTarget_game>("Main Camera");
			Add<voiceTable>("SoundClip");
			Add<flurryEvent>("FlurryEvent");
			GameObject wellDone = GameObject.Find("wellDone");
			wellDone.active = false;
			Add<gameScript>("gameScript", g => g.wellDoneParticle = wellDone);
		});
		Engine.Register("treasure", () => {
			Target<tTarget_treasure>("treasureScript");
			Add<card>("cardScript");
			Add<treasureScript>("treasureScript");
		});
		Engine.Register("collection", () => {
			GameObject target = Target<tTarget_collection>(null);
			Add<card>("cardScript");
			Add<collectionScript>("collectionScript");
			Add<touchScroll>("Main Camera", s => s.targetObject = target);
		});
		Engine.Register("status", () => {
			Target<tTarget_status>("Main Camera");
			Add<statusScript>("statusScript");
		});
		Engine.Register("table", () => {
			Target<tTarget_table>("Main Camera");
			Add<tableScript>("tableScript");
		});
		foreach (string chara in new[] { "character/KmaruMulti", "character/KzhaMulti" })
			Engine.RegisterPrefab(chara, go => Engine.Add<chara_script>(go, c => {
				c.cDefault = Pose(go, "cDefault");
				c.cAttack1 = Pose(go, "cAttack1");
				c.cAttack2 = Pose(go, "cAttack2");
				c.cAttack3 = Pose(go, "cAttack3");
				c.cMiss = Pose(go, "cMiss");
				c.cCorrect = Pose(go, "cCorrect");
				c.cFail = Pose(go, "cFail");
				c.cClear = Pose(go, "cClear");
			}));
	}

	static T Add<T>(string objectName, Action<T> inspector = null) where T : MonoBehaviour
		=> Engine.Add(GameObject.Find(objectName), inspector);

	// Every scene: the sound effects, the fade plane, and the scene's tap handler on the object named
	// after it, which the touch script on touchHolder hands taps to.
	static GameObject Target<T>(string touchHolder) where T : MonoBehaviour
	{
		Add<gameSE>("SoundClip");
		Add<sound>("SoundClip");
		Add<blackTrans>("PlaneBlack");
		GameObject target = Add<T>(typeof(T).Name).gameObject;
		if (touchHolder != null) Add<touch>(touchHolder, t => t.targetObject = target);
		return target;
	}

	static GameObject Pose(GameObject chara, string name)
	{
		GameObject pose = new GameObject(name);
		pose.transform.parent = chara.transform;
		return pose;
	}
}
