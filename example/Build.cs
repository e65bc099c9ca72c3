using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Scene building helpers: what the Unity editor's hierarchy and inspector would hold.
/// Object names are the names that the start's commands use (click NAME, collide NAME...).
/// </summary>
public static class Build
{
	/// <summary>A named object under parent (null = scene root), active or not, with the given components.</summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] types)
	{
		var go = new GameObject(name, types);
		if (parent) go.transform.SetParent(parent.transform, false);
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>A UI object (RectTransform) under parent.</summary>
	public static GameObject UI(string name, GameObject parent = null, bool active = true)
	{
		return Obj(name, parent, active, typeof(RectTransform));
	}

	/// <summary>Adds a component and sets fields by name, at any visibility, as the inspector does.</summary>
	public static T Add<T>(GameObject go, params object[] nameValuePairs) where T : Component
	{
		return Set(go.AddComponent<T>(), nameValuePairs);
	}

	/// <summary>Sets fields (or properties) by name on any object: Set(x, "mField", 3, "mOther", obj).</summary>
	public static T Set<T>(T target, params object[] nameValuePairs)
	{
		for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
		{
			string n = (string)nameValuePairs[i];
			object v = nameValuePairs[i + 1];
			const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(n, F | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, Convert(v, f.FieldType)); goto next; }
				var p = t.GetProperty(n, F | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(v, p.PropertyType)); goto next; }
			}
			throw new ArgumentException(target.GetType().Name + " has no field " + n);
			next:;
		}
		return target;
	}

	static object Convert(object v, Type t)
	{
		if (v == null || t.IsInstanceOfType(v)) return v;
		if (v is GameObject g && typeof(Component).IsAssignableFrom(t)) return g.GetComponent(t);
		if (v is Component c && t == typeof(GameObject)) return c.gameObject;
		if (t.IsEnum) return Enum.ToObject(t, v);
		return System.Convert.ChangeType(v, t);
	}

	/// <summary>A Text named name showing text.</summary>
	public static Text Text(string name, GameObject parent, string text = "", bool active = true)
	{
		var t = UI(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Image(string name, GameObject parent, bool active = true)
	{
		return UI(name, parent, active).AddComponent<Image>();
	}

	/// <summary>A Button named name (with an Image) whose onClick runs the handlers in order.</summary>
	public static Button Button(string name, GameObject parent, params UnityAction[] onClick)
	{
		var go = UI(name, parent);
		go.AddComponent<Image>();
		var b = go.AddComponent<Button>();
		foreach (var a in onClick) b.onClick.AddListener(a);
		return b;
	}

	/// <summary>A Button with a child Text named name + "Text" holding label.</summary>
	public static Button Button(string name, GameObject parent, string label, params UnityAction[] onClick)
	{
		var b = Button(name, parent, onClick);
		Text(name + "Text", b.gameObject, label);
		return b;
	}

	public static Toggle Toggle(string name, GameObject parent, bool isOn = false, UnityAction<bool> onChanged = null)
	{
		var t = UI(name, parent).AddComponent<Toggle>();
		t.isOn = isOn;
		if (onChanged != null) t.onValueChanged.AddListener(onChanged);
		return t;
	}

	public static Slider Slider(string name, GameObject parent, float min = 0, float max = 1, float value = 1, UnityAction<float> onChanged = null)
	{
		var s = UI(name, parent).AddComponent<Slider>();
		s.minValue = min;
		s.maxValue = max;
		s.value = value;
		if (onChanged != null) s.onValueChanged.AddListener(onChanged);
		return s;
	}

	/// <summary>An asset object (AudioClip, AnimationClip, Material, Sprite, AudioMixer, Texture2D...) with a name.</summary>
	public static T Asset<T>(string name) where T : UnityEngine.Object
	{
		var a = (T)Activator.CreateInstance(typeof(T), true);
		a.name = name;
		return a;
	}

	/// <summary>The canvas root of a scene's UI.</summary>
	public static GameObject Canvas(string name = "Canvas")
	{
		return UI(name);
	}

	/// <summary>The main camera (tagged MainCamera).</summary>
	public static Camera Camera(string name = "Main Camera", Vector3 position = default(Vector3))
	{
		var go = Obj(name);
		go.tag = "MainCamera";
		go.transform.position = position;
		return go.AddComponent<Camera>();
	}

	public static AudioMixer Mixer;
	public static AudioMixerSnapshot Paused, Unpaused;

	/// <summary>
	/// The persistent singletons every scene holds (each on its own root object; a second copy
	/// removes itself in its Awake): Points, SceneState, Settings, SpeedScript,
	/// CurrentOpenDialog, AnalyticsManager, AdMobScript, CharacterSelect (with the character
	/// prefabs), and the on-screen logger.
	/// </summary>
	public static void Persistent()
	{
		if (!Mixer)
		{
			Mixer = Asset<AudioMixer>("MainMixer");
			Paused = Asset<AudioMixerSnapshot>("Paused");
			Unpaused = Asset<AudioMixerSnapshot>("Unpaused");
		}
		Add<Points>(Obj("Points"), "mGachaponCost", 100);
		Add<SceneState>(Obj("SceneState"));
		Add<Settings>(Obj("Settings"), "mMixer", Mixer);
		// The stage-up animator, text and audio are the scene's (StageUpScript hands them over).
		Add<SpeedScript>(Obj("SpeedScript"));
		Add<CurrentOpenDialog>(Obj("CurrentOpenDialog"));
		Add<AnalyticsManager>(Obj("AnalyticsManager"));
		Add<AdMobScript>(Obj("AdMobScript"));
		Add<CharacterSelect>(Obj("CharacterSelect"), "mCharactersAvailable", Prefabs.Characters);
		Logger();
	}

	/// <summary>The on-screen logger (persistent singleton): "ScreenLogger" with the hidden "LoggerBackground" holding "LoggerText".</summary>
	public static ScreenLogger Logger()
	{
		var go = Obj("ScreenLogger");
		var bg = UI("LoggerBackground", go, false);
		return Add<ScreenLogger>(go, "mBackground", bg, "mText", Text("LoggerText", bg), "mStartFromBeginning", true);
	}

	/// <summary>An object "CoinParticles" holding the coin particle prefabs.</summary>
	public static CoinParticles CoinParticles(GameObject parent = null)
	{
		return Add<CoinParticles>(Obj("CoinParticles", parent), "m12Particle", Prefabs.Coin12, "m25Particle", Prefabs.Coin25,
			"m35Particle", Prefabs.Coin35, "m50Particle", Prefabs.Coin50, "m85Particle", Prefabs.Coin85, "m130Particle", Prefabs.Coin130);
	}
}
