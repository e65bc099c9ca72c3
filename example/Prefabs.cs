/*
 * Builds every template object once inside the Engine.Prefabs() scope and keeps them in static
 * fields for scenes to copy. Make must run before any field is read. Within Make, Particle is made
 * first because MakeCharacter and MakeElement both hand it to the scripts they add. Characters
 * come from CharacterNames and course elements from index 0 to 9. Hill, Mountain and the coin
 * kinds go through Piece, which gives each the same collider, renderer and material scripts.
 */
using System;
using UnityEngine;

/// <summary>
/// The prefab assets of the project (made by Make() inside Engine.Prefabs(): never updated, only
/// copied by Instantiate): one character per CharacterNames value, the pooled scenery, particles.
/// </summary>
public static class Prefabs
{
	public static GameObject[] Characters;
	public static GameObject Coin12, Coin25, Coin35, Coin50, Coin85, Coin130, Particle;
	public static GameObject[] Elements;
	public static GameObject Hill, Mountain, Coin, BananaCoin, Candy1Coin, Candy2Coin, Candy3Coin;

	/// <summary>
	/// Indexes by the enum's integer value, so it relies on Make having filled Characters.
	/// </summary>
	public static GameObject Character(CharacterNames n) { return Characters[(int)n]; }

	public static void Make()
	{
		using (Engine.Prefabs())
		{
			Particle = Build.Obj("ParticleEffect");
			GameObject P(string name) { return Build.Obj(name); }
			Coin12 = P("Coins12"); Coin25 = P("Coins25"); Coin35 = P("Coins35");
			Coin50 = P("Coins50"); Coin85 = P("Coins85"); Coin130 = P("Coins130");
			// Characters is sized by the count of enum values and filled at each value's integer,
			// so the values must run 0 to Length - 1 or the store throws.
			var names = (CharacterNames[])Enum.GetValues(typeof(CharacterNames));
			Characters = new GameObject[names.Length];
			foreach (var n in names) Characters[(int)n] = MakeCharacter(n);
			// Ten course elements; MakeElement uses the index to place the obstacles and to pick
			// the background spawner.
			Elements = new GameObject[10];
			for (int i = 0; i < 10; i++) Elements[i] = MakeElement(i);
			Hill = Piece("Hill"); Mountain = Piece("Mountain");
			// Hill and Mountain count as ground like the course elements.
			Hill.tag = Mountain.tag = "Ground";
			Coin = Piece("Coin"); BananaCoin = Piece("BananaCoin");
			Candy1Coin = Piece("Candy1Coin"); Candy2Coin = Piece("Candy2Coin"); Candy3Coin = Piece("Candy3Coin");
		}
	}

	static GameObject MakeCharacter(CharacterNames n)
	{
		var go = Build.Obj(n.ToString());
		go.tag = "Player";
		go.AddComponent<BoxCollider>();
		var body = Build.Obj("Body", go);
		body.AddComponent<MeshRenderer>().material = Build.Asset<Material>(n + "Material");
		var rb = go.AddComponent<Rigidbody>();
		rb.mass = 100;
		rb.constraints = RigidbodyConstraints.FreezeRotation;
		var anim = go.AddComponent<Animation>();
		AnimationClip Clip(string c)
		{
			var clip = Build.Asset<AnimationClip>(n + c);
			anim.AddClip(clip, clip.name);
			return clip;
		}
		var audio = go.AddComponent<AudioSource>();
		int i = (int)n;
		// These three are the characters marked not unlockable below.
		bool special = n == CharacterNames.Random || n == CharacterNames.QuestionMark || n == CharacterNames.Kangaroo;
		// Unicorn has its own scenery, the ice, football and steppe sets each name their
		// characters, and every other character gets Scenery.normal.
		Scenery scenery = n == CharacterNames.Unicorn ? Scenery.unicorn
			: n == CharacterNames.Polarbear || n == CharacterNames.Penguin || n == CharacterNames.Snowman ? Scenery.ice
			: n == CharacterNames.FootballPlayer || n == CharacterNames.Ball ? Scenery.football
			: n == CharacterNames.Lama || n == CharacterNames.Giraffe || n == CharacterNames.Zebra || n == CharacterNames.Lion ? Scenery.steppe
			: Scenery.normal;
		// Kangaroo and Random start unlocked and only QuestionMark is hidden. A name starting with
		// "Super" gets unlock probability 0.05 and any other gets 0.5. Only Monkey uses the banana
		// coin model.
		Build.Add<PlayerBehaviour>(go, "mName", n, "mUnlocked", n == CharacterNames.Kangaroo || n == CharacterNames.Random,
			"mRandom", n == CharacterNames.Random, "mUnlockable", !special, "mHidden", n == CharacterNames.QuestionMark,
			"mUnlockProbability", n.ToString().StartsWith("Super") ? 0.05f : 0.5f, "mScenery", scenery,
			"mCoinModel", n == CharacterNames.Monkey ? CoinModel.Banana : CoinModel.Coin);
		// The dying behaviour cycles with the enum value: value 7 gives (Dieing)(7 % 5) = 2. Each
		// Clip call loads the asset named after the character plus the suffix and registers it on
		// the Animation under the clip's own name.
		Build.Add<JumpingScript>(go, "mRigidbody", rb, "mJumpHeight", 490f, "mJumpStepSize", 2, "mAnimation", anim,
			"mParticleEffect", new[] { Particle }, "mParticleEmitPosition", new Vector3(0, -0.5f, 0),
			"mAudioSource", audio, "mJumpSound", Build.Asset<AudioClip>("Jump"), "mDieSound", Build.Asset<AudioClip>("Die"),
			"mFlyAnimation", Clip("Fly"), "mFlyAnimation2", Clip("Fly2"), "mTakeOffAnimation", Clip("TakeOff"),
			"mIdleAnimation", Clip("Idle"), "mFlyAnimSpeed", 1f, "mMixingPlace", body.transform, "mDieingBehaviour", (Dieing)(i % 5));
		// KeyboardInput and TouchInputScript both drive this one CharacterControllerScript.
		var cc = go.AddComponent<CharacterControllerScript>();
		Build.Add<KeyboardInput>(go, "mCharacterController", cc);
		Build.Add<TouchInputScript>(go, "mCharacterController", cc);
		// Only Unicorn gets the rainbow child object and its script.
		if (n == CharacterNames.Unicorn)
			Build.Add<RainbowScrpt>(go, "mTrailrenderer", Build.Obj("Rainbow", go, false));
		return go;
	}

	/// <summary>A piece of scenery with a renderer, its materials and the scenery scripts.</summary>
	static GameObject Piece(string name)
	{
		var go = Build.Obj(name);
		go.AddComponent<BoxCollider>();
		go.AddComponent<MeshRenderer>().material = Build.Asset<Material>("Normal");
		Build.Add<SetMaterial>(go, "mNormalMaterial", Build.Asset<Material>("Normal"), "mUnicornMaterial", Build.Asset<Material>("Unicorn"),
			"mIceMaterial", Build.Asset<Material>("Ice"), "mSteppeMaterial", Build.Asset<Material>("Steppe"));
		go.AddComponent<MaterialScript>();
		return go;
	}

	/// <summary>A trigger or obstacle child of a course element.</summary>
	static GameObject Part(string name, GameObject parent, float x, string tag = null, bool trigger = true)
	{
		// Parts differ only in local x along the element; y and z stay 0 relative to the parent.
		var go = Build.Obj(name, parent);
		go.transform.localPosition = new Vector3(x, 0, 0);
		if (tag != null) go.tag = tag;
		// Colliders are triggers by default; the obstacles pass trigger = false and so are solid.
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// Course element i (20 units long, tagged Ground, recycled by the camera's SceneryDespawner):
	/// a water, a fence (EvilGround) and a train obstacle, each with the trigger behind it that counts
	/// it as passed, at places that differ per element; a background spawner (6, 8); the
	/// "NextSpawner" trigger that places a pooled element two places ahead.
	/// </summary>
	static GameObject MakeElement(int i)
	{
		var go = Piece("Element" + i);
		go.tag = "Ground";
		// NextSpawner sits at local x 10 and spawns with an x offset of 30.
		Build.Add<ScenerySpawner>(Part("NextSpawner", go, 10), "mXOffset", 30f);
		// The three obstacle places rotate through 4, 9 and 14 with i. i = 0 gives water 4, fence
		// 9 and train 14; i = 1 gives 9, 14 and 4; i = 2 gives 14, 4 and 9. The pattern repeats
		// every three elements.
		float w = 4 + i % 3 * 5, f = 4 + (i + 1) % 3 * 5, t = 4 + (i + 2) % 3 * 5;
		// Each obstacle and its trigger share one local x, so both move together when the places
		// change.
		var water = Part("Water", go, w, null, false);
		water.AddComponent<AudioSource>();
		Build.Add<DespawnerScript>(water, "mType", ObstacleType.water, "mParticleEffect", Particle, "mParticleEffect2", Particle);
		Part("WaterJump", go, w).AddComponent<JumpOverWater>();
		Part("Fence", go, f, "EvilGround", false).AddComponent<Despawner>();
		Part("FenceJump", go, f).AddComponent<JumpOverFence>();
		var train = Part("Train", go, t, null, false);
		train.AddComponent<MeshRenderer>();
		Build.Add<TrainMoveScript>(train, "mMaxZ", 30f, "mMinZ", -30f, "mSpeed", 10f, "mHorn", train.AddComponent<AudioSource>());
		Build.Add<DespawnerScript>(train, "mType", ObstacleType.train, "mParticleEffect", Particle, "mParticleEffect2", Particle);
		Part("TrainPassed", go, t).AddComponent<TrainPassed>();
		// Only elements 6 and 8 carry a background spawner, 6 for hills and 8 for mountains, at
		// local x 5.
		if (i == 6 || i == 8)
			Build.Add<SpawnBackground>(Part(i == 6 ? "HillSpawner" : "MountainSpawner", go, 5), "mDistance", 40f,
				"mType", i == 6 ? BackgroundType.Hill : BackgroundType.Mountain);
		return go;
	}
}
