// Stand-in for the Android plug-in (Java, not on these machines): the system language, and the
// strings of the Android string table that ships with the game (src/Plugins/Android/res, copied
// beside the program as res/).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public static class CaldarexAndroidPlugin {
	public static string GetSystemLanguage(){
		string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0];
		return lang.Length == 2 ? lang : CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
	}

	// 1 for Japanese, 0 for English and any other language.
	public static int GetSystemLanguageID(){
		return GetSystemLanguage() == "ja" ? 1 : 0;
	}

	// values-<lang>/strings.xml where there is one, else values/strings.xml.
	public static string GetStringFromStringXML(string key){
		string res = Path.Combine(AppContext.BaseDirectory, "res");
		string file = Path.Combine(res, "values-" + GetSystemLanguage(), "strings.xml");
		if (!File.Exists(file)) file = Path.Combine(res, "values", "strings.xml");
		XElement entry = XDocument.Load(file).Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == key);
		return entry == null ? "" : entry.Value;
	}
}
