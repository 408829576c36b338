using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the console player does: the same engine loop and the same Scenes wiring.
static class Play
{
	static bool registered;

	// A fresh run with PlayerPrefs as earlier play left them (key, value pairs).
	public static void Fresh(params object[] prefs)
	{
		if (!registered) Scenes.Register();
		registered = true;
		Engine.Reset();
		fs_IABUIManager.ownedProducts.Clear();
		mapScript.mugenIcon = false;
		for (int i = 0; i < prefs.Length; i += 2)
		{
			if (prefs[i + 1] is int n) PlayerPrefs.SetInt((string)prefs[i], n);
			else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
		}
	}

	public static void Open(string scene, params object[] prefs)
	{
		Fresh(prefs);
		Engine.Load(scene);
		Engine.Frame();
	}

	// Slot 1, a boy, whose daily bonus was claimed today.
	public static object[] Slot1(params object[] more)
	{
		object[] slot = { "selectKiroku", 1, "1_genderUser", 1, "1_firstTimeAccess", 1,
			"1_lastAccessDay", DateTime.Now.Day.ToString(), "1_lastAccessMonth", DateTime.Now.Month.ToString() };
		object[] all = new object[slot.Length + more.Length];
		slot.CopyTo(all, 0);
		more.CopyTo(all, slot.Length);
		return all;
	}

	public static void TapAndWait(string name, float seconds)
	{
		Engine.Tap(name);
		Engine.Wait(seconds);
	}

	// Answers every question right until the stage scene ends.
	public static void ClearStage()
	{
		for (int i = 0; i < 200 && Application.loadedLevelName == "shugyou"; i++)
		{
			if (tTarget_game.enableClick) Engine.Tap("chosen" + gameScript.rightChoice);
			Engine.Wait(0.25f);
		}
	}

	public static void WaitForQuestion()
	{
		for (int i = 0; i < 40 && !tTarget_game.enableClick; i++) Engine.Wait(0.25f);
		Engine.Wait(0.25f);
	}

	public static Vector3 Local(string name) => GameObject.Find(name).transform.localPosition;
	public static string Sprite(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().sprite?.name;
	public static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
	public static bool Printed(string line) => Engine.Lines.Contains(line);
	public static int Count(string line) => Engine.Lines.FindAll(l => l == line).Count;
	public static T Script<T>(string objectName) => GameObject.Find(objectName).GetComponent<T>();
	public static void Scene(string scene) => Assert.Equal(scene, Application.loadedLevelName);
	public static void NoErrors() => Assert.Empty(Engine.Errors);
}
