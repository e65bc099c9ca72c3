using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent singleton holding the character prefabs, the selected one and the draws over them.
/// Unlocks are stored under the character name plus "Unlocked", the selection under
/// "CharacterIndex".
/// </summary>
public class CharacterSelect : MonoBehaviour {

	public static CharacterSelect Instance;

	public GameObject[] mCharactersAvailable;
	public GameObject mSelectedPrefab;
	public GameObject mActiveMonsterInstance;
	public int mRandomCharsAmount = 4;
	public List<GameObject> mRandomChars;
	public int mNewesUnlockedChar;
	public int mUnlockedCharIndex;
	public int mTestCharIndex;

	private int mCharacterIndex;
	public int CharacterIndex {
		get{
			return mCharacterIndex;
		}
		set{
			mCharacterIndex = value;
			mSelectedPrefab = mCharactersAvailable[value];
			PlayerPrefs.SetInt("CharacterIndex", value);
		}
	}

	void Awake()
	{
		if (Instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;
			CharacterIndex = PlayerPrefs.GetInt("CharacterIndex", 0);
		}
	}

	PlayerBehaviour Player(int i)
	{
		return mCharactersAvailable[i].GetComponent<PlayerBehaviour>();
	}

	/// <summary>
	/// Up to amount distinct non-random characters, none of them named excludedName, in random order.
	/// </summary>
	public List<GameObject> GetRandomCharacters(int amount, string excludedName)
	{
		List<GameObject> chars = new List<GameObject>();
		for (int i = 0; i < mCharactersAvailable.Length; i++)
		{
			if (!Player(i).mRandom && Player(i).mName.ToString() != excludedName)
			{
				chars.Add(mCharactersAvailable[i]);
			}
		}
		chars.Shuffle();
		return chars.GetRange(0, System.Math.Min(amount, chars.Count));
	}

	/// <summary>
	/// Draws one unlockable character, each weighted by its mUnlockProbability, and unlocks it.
	/// </summary>
	public GameObject UnlockRandomBasedOnProbabilityChar()
	{
		float total = 0;
		for (int i = 0; i < mCharactersAvailable.Length; i++)
		{
			if (Player(i).mUnlockable)
			{
				total += Player(i).mUnlockProbability;
			}
		}
		float roll = Random.Range(0f, total);
		int picked = -1;
		for (int i = 0; i < mCharactersAvailable.Length; i++)
		{
			if (Player(i).mUnlockable)
			{
				picked = i;
				roll -= Player(i).mUnlockProbability;
				if (roll < 0)
				{
					break;
				}
			}
		}
		Player(picked).mUnlocked = true;
		PlayerPrefs.SetInt(Player(picked).mName + "Unlocked", 1);
		PlayerPrefs.Save();
		mNewesUnlockedChar = picked;
		return mCharactersAvailable[picked];
	}

	public GameObject GetRandomUnlockedChar()
	{
		List<GameObject> chars = new List<GameObject>();
		for (int i = 0; i < mCharactersAvailable.Length; i++)
		{
			if (Player(i).mUnlocked && !Player(i).mRandom)
			{
				chars.Add(mCharactersAvailable[i]);
			}
		}
		return chars[Random.Range(0, chars.Count)];
	}

	/// <summary>
	/// A random locked, testable and visible character, its index kept in mTestCharIndex; null if
	/// there is none.
	/// </summary>
	public GameObject GetTestChar()
	{
		List<int> indices = new List<int>();
		for (int i = 0; i < mCharactersAvailable.Length; i++)
		{
			if (!Player(i).mUnlocked && Player(i).Testable && !Player(i).mHidden)
			{
				indices.Add(i);
			}
		}
		if (indices.Count == 0)
		{
			return null;
		}
		mTestCharIndex = indices[Random.Range(0, indices.Count)];
		return mCharactersAvailable[mTestCharIndex];
	}
}
