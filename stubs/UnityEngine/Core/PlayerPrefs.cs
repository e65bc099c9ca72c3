// Stand-in for the Unity engine: PlayerPrefs, kept in memory and, when the start names a file, in that
// file: one "int|float|string<TAB>key<TAB>value" line per key, with \\ \t \n \r escaped by a backslash.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> sData = new Dictionary<string, object>();
		static string sPath;

		/// <summary>Host: null keeps the prefs in memory only; a path loads that file now, and Save writes it.</summary>
		public static string FilePath
		{
			get { return sPath; }
			set
			{
				sPath = value;
				if (value == null) return;
				sData.Clear();
				if (!File.Exists(value)) return;
				foreach (string line in File.ReadAllLines(value))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string k = Unescape(p[1]), v = Unescape(p[2]);
					if (p[0] == "string") sData[k] = v;
					else if (p[0] == "int" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) sData[k] = i;
					else if (p[0] == "float" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) sData[k] = f;
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return sData.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return sData.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return sData.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { sData[key] = value; }
		public static void SetFloat(string key, float value) { sData[key] = value; }
		public static void SetString(string key, string value) { sData[key] = value; }
		public static bool HasKey(string key) { return sData.ContainsKey(key); }

		public static void Save()
		{
			// Nothing reaches the file unless Save is called with a path set, whereas Unity also
			// writes the prefs when the application quits.
			if (sPath == null) return;
			var sb = new StringBuilder();
			foreach (var kv in sData.OrderBy(kv => kv.Key, System.StringComparer.Ordinal))
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : string.Format(CultureInfo.InvariantCulture, "{0}", kv.Value);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(sPath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		internal static void Reset()
		{
			sData.Clear();
			sPath = null;
		}
	}
}
