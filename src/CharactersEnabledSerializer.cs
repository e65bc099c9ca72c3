using UnityEngine;

/// <summary>
/// Keeps each character's mUnlocked in PlayerPrefs under its name plus "Unlocked", 1 or 0.
/// </summary>
public class CharactersEnabledSerializer : MonoBehaviour {

	/// <summary>
	/// Stores the inspector value of every character that has no saved value yet.
	/// </summary>
	public void Init()
	{
		foreach (GameObject character in CharacterSelect.Instance.mCharactersAvailable)
		{
			PlayerBehaviour player = character.GetComponent<PlayerBehaviour>();
			if (!PlayerPrefs.HasKey(player.mName + "Unlocked"))
			{
				PlayerPrefs.SetInt(player.mName + "Unlocked", player.mUnlocked ? 1 : 0);
			}
		}
	}

	public void Deserialize()
	{
		foreach (GameObject character in CharacterSelect.Instance.mCharactersAvailable)
		{
			PlayerBehaviour player = character.GetComponent<PlayerBehaviour>();
			player.mUnlocked = PlayerPrefs.GetInt(player.mName + "Unlocked", 0) == 1;
		}
	}

	public void Serialize()
	{
		foreach (GameObject character in CharacterSelect.Instance.mCharactersAvailable)
		{
			PlayerBehaviour player = character.GetComponent<PlayerBehaviour>();
			PlayerPrefs.SetInt(player.mName + "Unlocked", player.mUnlocked ? 1 : 0);
		}
		PlayerPrefs.Save();
	}
}
