// Replacement for SmartLocalization: reads the `Key=Value` files in Resources/Localization next to
// the running assembly, one language per file (named by its code, e.g. en.txt). Like the plugin's
// manager it lives on a persistent GameObject, made on first use with the default language (English,
// else the first file) loaded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class SmartCultureInfo
	{
		public string languageCode;
		public string englishName;
	}

	public class LanguageManager : MonoBehaviour
	{
		static LanguageManager sInstance;

		readonly List<SmartCultureInfo> mLanguages = new List<SmartCultureInfo>();
		Dictionary<string, string> mTexts = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;
		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

		public static bool HasInstance { get { return sInstance != null; } }

		public static LanguageManager Instance {
			get {
				if (sInstance == null)
				{
					GameObject go = new GameObject("LanguageManager");
					DontDestroyOnLoad(go);
					sInstance = go.AddComponent<LanguageManager>();
					sInstance.LoadSupportedLanguages();
				}
				return sInstance;
			}
		}

		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources", "Localization"); } }

		void LoadSupportedLanguages()
		{
			string[] files = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.txt") : new string[0];
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				string code = Path.GetFileNameWithoutExtension(file);
				string name;
				try
				{
					name = CultureInfo.GetCultureInfo(code).EnglishName;
				}
				catch (CultureNotFoundException)
				{
					name = code;
				}
				mLanguages.Add(new SmartCultureInfo { languageCode = code, englishName = name });
			}
			SmartCultureInfo first = mLanguages.Find(l => l.languageCode == "en") ?? (mLanguages.Count > 0 ? mLanguages[0] : null);
			if (first != null)
				ChangeLanguage(first);
		}

		public List<SmartCultureInfo> GetSupportedLanguages()
		{
			return mLanguages;
		}

		// English name of the device's language (the neutral culture of the current UI culture), as
		// Unity's Application.systemLanguage would give it; "Unknown" for the invariant culture.
		public string GetSystemLanguageEnglishName()
		{
			CultureInfo culture = CultureInfo.CurrentUICulture;
			while (!culture.IsNeutralCulture && culture.Parent.Name != "")
				culture = culture.Parent;
			return culture.Name == "" ? "Unknown" : culture.EnglishName;
		}

		public bool IsLanguageSupportedEnglishName(string englishName)
		{
			return mLanguages.Exists(l => l.englishName == englishName);
		}

		public void ChangeLanguage(SmartCultureInfo cultureInfo)
		{
			ChangeLanguage(cultureInfo.languageCode);
		}

		public void ChangeLanguage(string languageCode)
		{
			SmartCultureInfo culture = mLanguages.Find(l => l.languageCode == languageCode);
			if (culture == null)
			{
				Debug.LogError("LanguageManager: language not supported: " + languageCode);
				return;
			}
			Dictionary<string, string> texts = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(Folder, languageCode + ".txt")))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
			}
			mTexts = texts;
			CurrentlyLoadedCulture = culture;
			if (OnChangeLanguage != null)
				OnChangeLanguage(this);
		}

		public string GetTextValue(string key)
		{
			string value;
			if (key != null && mTexts.TryGetValue(key, out value))
				return value;
			Debug.LogWarning("LanguageManager: no text for key " + key + " in " + (CurrentlyLoadedCulture == null ? "no language" : CurrentlyLoadedCulture.languageCode));
			return null;
		}
	}
}
