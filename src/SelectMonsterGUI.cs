/*
 * Steps the selection in CharacterSelect forward or backward, wrapping at both ends, and shows a
 * preview copy of the selected prefab at mPlace. Each change destroys the previous preview before
 * spawning the new one under mPlace. The controller script is removed from the new copy and any
 * Rigidbody is made kinematic, so the copy stays still as a display.
 */
using UnityEngine;

public class SelectMonsterGUI : MonoBehaviour
{
	delegate void MyDelegate(int num);

	MyDelegate myDelegate;

	public GameObject mPlace;
	private CharacterSelect characterSelectScript;

	void Start()
	{
		characterSelectScript=FindObjectOfType<CharacterSelect>();
		ChangeMonster();
	}

	public void NextMonster()
	{
		var nextIndex = characterSelectScript.CharacterIndex + 1;
		// Wrap example with three characters: index 2 + 1 = 3 is greater than 2, so the index goes
		// back to 0.
		if (nextIndex > characterSelectScript.mCharactersAvailable.Length - 1)
			nextIndex = 0;
		characterSelectScript.CharacterIndex = nextIndex;
		ChangeMonster();
	}

	public void PrevMonster()
	{
		int prevIndex = characterSelectScript.CharacterIndex - 1;
		// Going below zero wraps to the last entry. With three characters, 0 - 1 becomes 2.
		if (prevIndex < 0)
			prevIndex = characterSelectScript.mCharactersAvailable.Length - 1;
		characterSelectScript.CharacterIndex = prevIndex;
		ChangeMonster();
	}

	void ChangeMonster()
	{
		Destroy(CharacterSelect.Instance.mActiveMonsterInstance);
		GameObject current = Instantiate(CharacterSelect.Instance.mSelectedPrefab, mPlace.transform.position, mPlace.transform.rotation);
		current.transform.parent=mPlace.transform;
		// The preview keeps only its visuals: the controller script is removed and physics is
		// frozen, so the copy stays where it was placed.
		Destroy(current.GetComponent<CharacterControllerScript>());
		if(current.GetComponent<Rigidbody>())
			current.GetComponent<Rigidbody>().isKinematic=true;
		CharacterSelect.Instance.mActiveMonsterInstance = current;
	}
}
