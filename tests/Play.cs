using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests share: a new device start in Scene1, the player's usual moves, and looks into the world.</summary>
static class Play
{
	/// <summary>A new start that has reached Scene1's menu; saved starts the start with these PlayerPrefs, as left by an earlier session.</summary>
	public static Game Begin(Action saved = null)
	{
		UnityEngine.Random.InitState(7);
		var g = new Game();
		g.Start(throughSplash: saved == null);
		if (saved != null)
		{
			saved();
			g.Run("wait 1.5");
		}
		Assert.Equal("Scene1", SceneManager.GetActiveScene().name);
		return g;
	}

	/// <summary>Play from the menu (the tutorial is shown on the first round of a start).</summary>
	public static readonly string[] Go = { "click PlayButton", "click TutorialPlayButton" };

	/// <summary>Landing on the start ground n times.</summary>
	public static string[] Hops(int n) { return Enumerable.Repeat("collide StartGround", n).ToArray(); }

	/// <summary>Into the water, no revive, the body lands, the end screen comes.</summary>
	public static readonly string[] Die = { "collide Water", "click ReviveNoButton", "collide StartGround", "wait 2" };

	public static string[] Seq(params object[] parts)
	{
		return parts.SelectMany(p => p is string s ? new[] { s } : (IEnumerable<string>)p).ToArray();
	}

	/// <summary>The active object of that name, or null.</summary>
	public static GameObject Obj(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
	}

	/// <summary>What the active Text of that name shows.</summary>
	public static string Shown(string name) { return Obj(name).GetComponent<UnityEngine.UI.Text>().text; }

	public static PlayerBehaviour Player { get { return CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>(); } }

	/// <summary>The character's name as the game shows it.</summary>
	public static string Name(PlayerBehaviour p)
	{
		return ConstantStrings.NameDict.TryGetValue(p.mName.ToString(), out var key) ? T(key) : p.mName.ToString();
	}

	public static PlayerBehaviour Prefab(CharacterNames n) { return Prefabs.Character(n).GetComponent<PlayerBehaviour>(); }

	/// <summary>The text after the prefix of the first line that starts with it.</summary>
	public static string After(this List<string> lines, string prefix)
	{
		var line = lines.FirstOrDefault(l => l.StartsWith(prefix));
		Assert.True(line != null, "no line starting with " + prefix);
		return line.Substring(prefix.Length);
	}

	/// <summary>The current language's text for key (which must exist).</summary>
	public static string T(string key)
	{
		var text = SmartLocalization.LanguageManager.Instance.GetTextValue(key);
		Assert.True(text != null, "no text for " + key);
		return text;
	}

	/// <summary>Runs in a new empty current folder, where a start with a prefs file keeps it.</summary>
	public static void InTempFolder(Action run)
	{
		string cwd = Environment.CurrentDirectory, dir = Directory.CreateTempSubdirectory().FullName;
		Environment.CurrentDirectory = dir;
		try { run(); }
		finally
		{
			Environment.CurrentDirectory = cwd;
			Directory.Delete(dir, true);
		}
	}

	public static string Past { get { return DateTime.Now.AddSeconds(-5).ToString(); } }
}
