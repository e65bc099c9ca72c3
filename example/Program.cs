using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: reads the player's commands (one a line) from standard input until quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		var game = new Game();
		game.Start(true);
		string line;
		while (!game.Stopped && (line = Console.ReadLine()) != null)
			game.Run(line);
		game.Stop();
	}
}

/// <summary>
/// Does the engine's part for a device: makes the prefabs, registers the scenes, runs frames and
/// turns commands (listed in the README) into what a player does. Tests drive it the same way.
/// </summary>
public class Game
{
	static Dictionary<FieldInfo, object> sStatics;
	static Tee sTee;
	readonly Dictionary<Text, string> mShown = new Dictionary<Text, string>();
	List<PlayerBehaviour> mCharacters = new List<PlayerBehaviour>();
	int mLoads, mLoadsShown;
	bool mEnded;

	/// <summary>True after quit, or when the game quit itself.</summary>
	public bool Stopped { get; private set; }

	/// <summary>
	/// A new device start: resets the world and the game's static state, keeps PlayerPrefs in
	/// playerprefs.txt when withPrefsFile, makes the prefabs, loads Splash and, when throughSplash,
	/// runs it until Scene1 is there.
	/// </summary>
	public List<string> Start(bool withPrefsFile = false, bool throughSplash = true)
	{
		if (sTee == null) Console.SetOut(sTee = new Tee(Console.Out));
		Engine.Reset();
		ResetStatics();
		if (withPrefsFile) PlayerPrefs.FilePath = "playerprefs.txt";
		Prefabs.Make();
		Scene("Splash", SplashScene.Create);
		Scene("Scene1", Scene1Scene.Create);
		Scene("Shop", ShopScene.Create);
		Scene("Gachapon", GachaponScene.Create);
		Scene("FreeGift", FreeGiftScene.Create);
		Scene("Settings", SettingsScene.Create);
		Stopped = mEnded = false;
		mLoads = mLoadsShown = 0;
		mShown.Clear();
		mCharacters.Clear();
		int from = sTee.Mark();
		SceneManager.LoadScene("Splash");
		Engine.Frame();
		Report();
		for (int i = 0; throughSplash && i < 600 && !Stopped && SceneManager.GetActiveScene().name != "Scene1"; i++)
		{
			Engine.Frame();
			Report();
		}
		return sTee.Since(from);
	}

	void Scene(string name, Action build)
	{
		SceneManager.Register(name, () => { mLoads++; build(); });
	}

	/// <summary>Runs the commands in order; returns the lines they printed.</summary>
	public List<string> Run(params string[] commands)
	{
		int from = sTee.Mark();
		foreach (var c in commands)
			if (!Stopped) Do(c.Trim());
		return sTee.Since(from);
	}

	/// <summary>Ends the start: the engine stops and PlayerPrefs are written where a file is named.</summary>
	public void Stop()
	{
		Stopped = true;
		if (mEnded) return;
		mEnded = true;
		Engine.Stop();
	}

	void Do(string command)
	{
		var w = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string arg = w.Length > 1 ? w[1] : "";
		try
		{
			switch (w[0])
			{
				case "wait":
					Engine.RunSeconds(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
					Report();
					return;
				case "quit":
					Stop();
					return;
				case "click": Click(arg); break;
				case "slide":
					var slider = Find(arg)?.GetComponent<Slider>();
					if (slider) slider.value = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture);
					else Console.WriteLine("no slider " + arg);
					break;
				case "down": Input.PressKey(Key(arg)); break;
				case "up": Input.ReleaseKey(Key(arg)); break;
				case "touch":
					Input.SetTouch(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture),
						w.Length > 2 && w[2] == "ended" ? TouchPhase.Ended : TouchPhase.Began);
					break;
				case "collide": Meet(arg, "OnCollisionEnter"); break;
				case "enter": Meet(arg, "OnTriggerEnter"); break;
				case "exit": Meet(arg, "OnTriggerExit"); break;
				case "gui": GUI.Press(command.Substring(4).Trim()); break;
				default:
					Console.WriteLine("unknown command: " + command);
					return;
			}
		}
		catch (Exception e)
		{
			Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
		}
		Engine.Frame();
		Report();
	}

	static KeyCode Key(string k)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), k, true);
	}

	/// <summary>The active object named name ("(Clone)" ignored), or else tagged name, nearest to the character.</summary>
	static GameObject Find(string name, GameObject near = null)
	{
		var all = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToList();
		var found = all.Where(g => g.name == name || g.name == name + "(Clone)").ToList();
		if (found.Count == 0) found = all.Where(g => g.tag == name && g != near).ToList();
		if (near) found = found.OrderBy(g => Math.Abs(g.transform.position.x - near.transform.position.x)).ToList();
		return found.FirstOrDefault();
	}

	static void Click(string name)
	{
		var all = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
			.Where(g => g.name == name && (g.GetComponent<Button>() || g.GetComponent<Toggle>())).ToList();
		if (all.Count == 0)
		{
			Console.WriteLine("no active button " + name);
			return;
		}
		var button = all[0].GetComponent<Button>();
		var toggle = all[0].GetComponent<Toggle>();
		if (button ? !button.interactable : !toggle.interactable)
			Console.WriteLine(name + " is not interactable");
		else if (button)
			button.onClick.Invoke();
		else
			toggle.isOn = !toggle.isOn;
	}

	/// <summary>The active character and the object named name collide or trigger: name's scripts first.</summary>
	static void Meet(string name, string message)
	{
		var player = CharacterSelect.Instance ? CharacterSelect.Instance.mActiveMonsterInstance : null;
		if (!player)
		{
			Console.WriteLine("no active character");
			return;
		}
		var other = Find(name, player);
		if (!other)
		{
			Console.WriteLine("no active object " + name);
			return;
		}
		bool collision = message == "OnCollisionEnter";
		other.SendMessage(message, collision ? new Collision(player, Vector3.up) : (object)player.GetComponent<Collider>());
		if (player && other)
			player.SendMessage(message, collision ? new Collision(other, Vector3.up) : (object)other.GetComponent<Collider>());
	}

	/// <summary>Prints the scene when one was loaded and each visible Text that appeared or changed.</summary>
	void Report()
	{
		if (Engine.QuitRequested) Stopped = true;
		if (mLoads != mLoadsShown)
		{
			mLoadsShown = mLoads;
			Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		}
		var visible = Resources.FindObjectsOfTypeAll<Text>()
			.Where(t => t && t.enabled && t.gameObject.activeInHierarchy && !Engine.IsPrefab(t.gameObject))
			.OrderBy(t => t.GetInstanceID()).ToList();
		var shown = new Dictionary<Text, string>();
		foreach (var t in visible)
		{
			string s = t.text ?? "";
			shown[t] = s;
			if (s.Length > 0 && (!mShown.TryGetValue(t, out var before) || before != s))
				Console.WriteLine(t.name + ": " + s.TrimEnd().Replace("\r", "").Replace("\n", " | "));
		}
		mShown.Clear();
		foreach (var kv in shown) mShown[kv.Key] = kv.Value;
		// Characters in sight: active, not fallen below the main camera's view.
		var cam = Camera.main;
		var seen = Resources.FindObjectsOfTypeAll<PlayerBehaviour>()
			.Where(p => p && p.gameObject.activeInHierarchy && !Engine.IsPrefab(p.gameObject)
				&& (!cam || cam.WorldToScreenPoint(p.transform.position).y >= 0))
			.OrderBy(p => p.GetInstanceID()).ToList();
		foreach (var p in mCharacters.Except(seen)) Console.WriteLine("character gone: " + p.mName);
		foreach (var p in seen.Except(mCharacters)) Console.WriteLine("character: " + p.mName);
		mCharacters = seen;
	}

	/// <summary>
	/// A new start on a device begins with fresh static fields: the game's statics go back to the
	/// values they had before the first start.
	/// </summary>
	static void ResetStatics()
	{
		var fields = typeof(Points).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (sStatics == null)
		{
			sStatics = new Dictionary<FieldInfo, object>();
			foreach (var f in fields)
			{
				try { sStatics[f] = f.GetValue(null); } catch (Exception) { }
			}
		}
		foreach (var kv in sStatics) kv.Key.SetValue(null, kv.Value);
	}

	/// <summary>Console writer that keeps every printed line and passes it on.</summary>
	class Tee : TextWriter
	{
		readonly TextWriter mOut;
		readonly StringBuilder mLine = new StringBuilder();
		public readonly List<string> All = new List<string>();
		public Tee(TextWriter o) { mOut = o; }
		public override Encoding Encoding { get { return mOut.Encoding; } }
		public override void Write(char c)
		{
			mOut.Write(c);
			if (c == '\n')
			{
				All.Add(mLine.ToString().TrimEnd('\r'));
				mLine.Clear();
			}
			else mLine.Append(c);
		}
		public override void Write(string s) { if (s != null) foreach (var c in s) Write(c); }
		public override void Flush() { mOut.Flush(); }
		public int Mark() { return All.Count; }
		public List<string> Since(int from) { return All.GetRange(from, All.Count - from); }
	}
}
