using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop list with one entry per available character, showing its name ("?" while hidden) and
/// whether it is owned.
/// </summary>
public class CharacterPopulator : MonoBehaviour {

	/// <summary>
	/// Copied once per character under mContent; its Text shows the entry.
	/// </summary>
	public GameObject mEntryPrefab;
	public Transform mContent;
	private Text[] mEntries;

	void Start()
	{
		GameObject[] characters = CharacterSelect.Instance.mCharactersAvailable;
		mEntries = new Text[characters.Length];
		for (int i = 0; i < characters.Length; i++)
		{
			mEntries[i] = Instantiate(mEntryPrefab, mContent).GetComponentInChildren<Text>();
			mEntries[i].gameObject.name = characters[i].GetComponent<PlayerBehaviour>().mName + "Entry";
		}
		RefreshView();
	}

	public void RefreshView()
	{
		GameObject[] characters = CharacterSelect.Instance.mCharactersAvailable;
		for (int i = 0; i < mEntries.Length; i++)
		{
			PlayerBehaviour player = characters[i].GetComponent<PlayerBehaviour>();
			if (player.mHidden)
			{
				mEntries[i].text = "?";
			}
			else
			{
				string displayName = player.mName.ToString();
				string key;
				if (ConstantStrings.NameDict.TryGetValue(displayName, out key))
				{
					displayName = LanguageManager.Instance.GetTextValue(key);
				}
				mEntries[i].text = displayName + " (" + LanguageManager.Instance.GetTextValue(player.mUnlocked ? "Shop.Owned" : "Shop.Locked") + ")";
			}
		}
	}
}
