/*
 * Runs the character-select screen's play/buy button, keeps an "owned/total" characters label up
 * to date, and unlocks the QuestionMark character once enough characters are unlocked. Start fills
 * the label and then schedules RefreshView every half second, so the unlock check keeps running on
 * its own. PlayOrBuy either buys the selected prefab through Purchaser or goes on to play. The
 * shared state is on CharacterSelect.Instance: the selected prefab, the array of available prefabs
 * and the index of the newly unlocked character.
 */
using System;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class PlayOrBuyScript : MonoBehaviour
{
	public GoToScript mGoto;
	public Image mLogo;
	public Text mCharsOwnedDisplay;

	private GameObject mUnlockedCharacterPanel;


	// Start is called before the first frame update
	public void Start ()
	{
		RefreshCharsOwnedDisplay();
		// The first call comes after 0.5 s and then repeats every 0.5 s, so a purchase that
		// finishes later is still picked up without any extra call.
		InvokeRepeating("RefreshView", 0.5f, 0.5f);
	}

	/// <summary>
	/// A locked prefab is bought only when it is not hidden, so a hidden character plays even while
	/// locked. An unlocked prefab always plays.
	/// </summary>
	public void PlayOrBuy ()
	{
		if (!CharacterSelect.Instance.mSelectedPrefab.GetComponent<PlayerBehaviour>().mUnlocked)
		{
			if (CharacterSelect.Instance.mSelectedPrefab.GetComponent<PlayerBehaviour>().mHidden)
			{
				Play();
			} else
			{
				Buy();
			}
		}
		else
		{
			Play();
		}
	}

	void Buy ()
	{
		FindObjectOfType<Purchaser>().BuyCharacter(CharacterSelect.Instance.mSelectedPrefab.GetComponent<PlayerBehaviour>().mName);
		// Refreshes right away instead of waiting for the next repeating call.
		RefreshView();
	}

	/// <summary>
	/// Counts unlocked prefabs, including random ones, before the unlock check. It then always
	/// refreshes the populator and the owned label.
	/// </summary>
	void RefreshView() {
		int unlockedCount = 0;
		for(int i=0;i<CharacterSelect.Instance.mCharactersAvailable.Length;i++) {
			if (CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mUnlocked) {
				unlockedCount++;
			}
		}

		// At 25 or more unlocks, the first QuestionMark entry is unlocked once. Its flag is now
		// true, so later repeating calls skip this block.
		if (unlockedCount >= 25) {
			for(int i=0;i<CharacterSelect.Instance.mCharactersAvailable.Length;i++) {
				if (CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mName == CharacterNames.QuestionMark) {
					if (!CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mUnlocked) {
						CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mUnlocked = true;
						// Saves the flag as "<name>Unlocked" = 1 so the unlock lasts across
						// sessions.
						PlayerPrefs.SetInt(CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mName + "Unlocked", (CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mUnlocked) ? 1:0);
						PlayerPrefs.Save();

						// Uncover the character so that we can pick it
						CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mHidden = false;

						ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue(CharacterNames.QuestionMark.ToString()) + LanguageManager.Instance.GetTextValue("Unlocked"), 2000);

						// Create test character immediately !
						GameObject testPlayerPlaceEmpty = GameObject.FindGameObjectWithTag("TestPlayerSpawnPlaceEmpty");
						// Spawns a display copy at the tagged spawn point, frozen in place and
						// spinning about Y.
						GameObject character = Instantiate<GameObject>(CharacterSelect.Instance.mCharactersAvailable[i], testPlayerPlaceEmpty.transform.position, testPlayerPlaceEmpty.transform.rotation);
						character.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
						character.AddComponent<SpinningScript>().mYDiff = 1;
						character.GetComponent<SpinningScript>().mSpinAlways = true;

						// FindObjectsOfTypeAll also returns inactive objects, which lets a hidden
						// panel be found and shown.
						UnityEngine.Object[] allTransforms = Resources.FindObjectsOfTypeAll(typeof(Transform));
						foreach (var candidate in allTransforms) {
							if (candidate.name.Equals("UnlockedCharacterPanel")) {
								mUnlockedCharacterPanel = ((Transform)candidate).gameObject;
								mUnlockedCharacterPanel.SetActive(true);
								CurrentOpenDialog.Instance.SetOpenDialog(mUnlockedCharacterPanel, delegate() {
									mUnlockedCharacterPanel.SetActive(false);
								});
								string charName = string.Empty;
								// NameDict maps the enum name to a localization key. If the name
								// is missing, the raw enum name is shown.
								if (!ConstantStrings.NameDict.TryGetValue(CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mName.ToString(), out charName)) {
									charName = CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mName.ToString();
								} else {
									charName = LanguageManager.Instance.GetTextValue(charName);
								}
								((Transform)candidate).gameObject.GetComponentInChildren<Text>().text = LanguageManager.Instance.GetTextValue("YouUnlocked") + charName + " !";
							}
						}
						// PlayUnlockedChar reads this index to start the game with this character.
						CharacterSelect.Instance.mUnlockedCharIndex = i;
					}

					// Stops at the first QuestionMark whether or not it was unlocked here.
					break;
				}
			}
		}

		FindObjectOfType<CharacterPopulator>().RefreshView();

		RefreshCharsOwnedDisplay();
	}
	void Play ()
	{
		mLogo.enabled = true;

		mGoto.GoToScene1();
	}

	public void RefreshCharsOwnedDisplay ()
	{
		// One is subtracted from the total, and random entries are left out of the owned count.
		// For example, 30 entries with 12 non-random unlocks shows "12/29".
		int totalChars = CharacterSelect.Instance.mCharactersAvailable.Length-1;
		int ownedChars = 0;
		for(int i=0; i<CharacterSelect.Instance.mCharactersAvailable.Length;i++) {
			if (CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mUnlocked && !CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mRandom) {
				ownedChars = ownedChars+1;
			}
		}

		mCharsOwnedDisplay.text = ownedChars+"/"+totalChars;
	}
}
