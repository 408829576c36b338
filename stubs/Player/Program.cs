// Stand-in for the Unity player: loads "title" and reads one command a line from standard input:
// tap NAME, hold NAME SECONDS, drag PIXELS, back [SECONDS], wait SECONDS, show NAME. PlayerPrefs are
// loaded from and saved to a file (playerprefs.txt in the working folder, or the path given).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

string prefsFile = args.Length > 0 ? args[0] : "playerprefs.txt";
Engine.LoadPrefs(prefsFile);
Scenes.Register();
Engine.Load("title");
Engine.Frame();
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	string rest = string.Join(" ", words.Skip(1));
	float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
	switch (words[0])
	{
		case "tap": Engine.Tap(rest); break;
		case "hold": Engine.Hold(string.Join(" ", words.Skip(1).SkipLast(1)), Number(words[^1])); break;
		case "drag": Engine.Drag(Number(words[1])); break;
		case "back": Engine.Back(words.Length > 1 ? Number(words[1]) : 0); break;
		case "wait": Engine.Wait(Number(words[1])); break;
		case "show": Console.WriteLine(Engine.Describe(rest)); break;
		default: Console.WriteLine("commands: tap NAME, hold NAME SECONDS, drag PIXELS, back [SECONDS], wait SECONDS, show NAME"); break;
	}
}
Engine.SavePrefs(prefsFile);
