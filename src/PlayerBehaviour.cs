/*
 * Holds one character's settings and flags. Testable and MTesting are stored in PlayerPrefs under
 * "<name>_Testable" and "<name>_Testing", and Awake caches the renderer's original textures.
 */
using System;
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour {
	public bool mUnlocked;
	public bool mUnlockable;
	[Range(0.001f, .999f)]
	public float mUnlockProbability;
	public Scenery mScenery;
	public CoinModel mCoinModel;
	public CharacterNames mName;
	public bool mRandom;

	
	private Texture2D mOriginalTexture;
	private Texture2D mOriginalTexture2;
	public bool mHidden;

	[SerializeField]
	private bool mTestable;
	public Texture2D mDeathScreen;

	public bool Testable {
		// The getter rereads prefs on every access, so the cached field only mirrors the last
		// read. For these names it returns false even after the setter has stored true.
		get{
			// Kangaroo, the intern characters, QuestionMark and Random are never testable,
			// regardless of stored prefs.
			if (mName == CharacterNames.Kangaroo || mName == CharacterNames.InternA || mName == CharacterNames.InternB || mName == CharacterNames.InternC || mName == CharacterNames.QuestionMark || mName == CharacterNames.Random) {
				mTestable = false;
			} else {
				// If the key is missing, the default of 1 makes a character testable.
				mTestable = PlayerPrefs.GetInt(mName + "_Testable", 1) == 1;
			}
			return mTestable;
		}
		set{
			mTestable = value;
			PlayerPrefs.SetInt(mName + "_Testable", (value) ? 1 : 0 );
			PlayerPrefs.Save();
		}
	}

	public Texture2D OriginalTexture {
		get {
			return mOriginalTexture;
		}
		set {
			mOriginalTexture = value;
		}
	}

	public Texture2D OriginalTexture2 {
		get {
			return mOriginalTexture2;
		}
		set {
			mOriginalTexture2 = value;
		}
	}

	[SerializeField]
	private bool mTesting;
	public bool MTesting {
		get{
			// If the key is missing, the default of 0 means not testing.
			mTesting = PlayerPrefs.GetInt(mName + "_Testing", 0) ==1;
			return mTesting;
		}
		set{
			mTesting = value;
			PlayerPrefs.SetInt(mName + "_Testing", (value) ? 1 : 0 );
			PlayerPrefs.Save();
		}
	}

	public void Awake() {
		// Both textures come from the first child Renderer. The second one is cached only when
		// that renderer has more than one material.
		OriginalTexture = GetComponentInChildren<Renderer>().material.mainTexture as Texture2D;
		if (GetComponentInChildren<Renderer>().materials.Length > 1) {
			OriginalTexture2 = GetComponentInChildren<Renderer>().materials[1].mainTexture as Texture2D;
		}
	}
}
