/*
 * Starts the game with the character unlocked on the shop screen, if one was recorded, and marks
 * "Shop" as the previous scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayUnlockedChar : MonoBehaviour {

	public GoToScript mGoto;



	public void PlayWithUnlockedChar()
	{
		// An index of 0 leaves the current selection unchanged.
		if (CharacterSelect.Instance.mUnlockedCharIndex > 0) {
			CharacterSelect.Instance.CharacterIndex = CharacterSelect.Instance.mUnlockedCharIndex;
		}


		SceneState.Instance.PreviousScene = "Shop";
		mGoto.GoToScene1(false);
	}
}
