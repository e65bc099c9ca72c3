using UnityEngine;

public class MonsterSpawner : MonoBehaviour {

	[SerializeField] 
	public GameObject mPlayer;
	[SerializeField]
	public CharactersEnabledSerializer mCES;

	void Start()
	{
		mCES.Init ();
		mCES.Deserialize ();

		InstantiatePlayerCharacter ();
	}

	public void InstantiatePlayerCharacter()
	{
		// remove old character
		if (CharacterSelect.Instance.mActiveMonsterInstance) 
		{
			Destroy (CharacterSelect.Instance.mActiveMonsterInstance);
			// Destroyed at the end of the frame, so it must not be taken again below.
			mPlayer = null;
		}

		if (CharacterSelect.Instance.mSelectedPrefab) 
		{
			// unlocked and not random, or testing mode
			if ((CharacterSelect.Instance.mSelectedPrefab.GetComponent<PlayerBehaviour> ().mUnlocked &&
			    !CharacterSelect.Instance.mSelectedPrefab.GetComponent<PlayerBehaviour> ().mRandom) || 
				CharacterSelect.Instance.mSelectedPrefab.GetComponent<PlayerBehaviour>().MTesting)
			{
				mPlayer = Instantiate (CharacterSelect.Instance.mSelectedPrefab, transform.position, transform.rotation);

			} else // locked or random
			{ 
				mPlayer = Instantiate (CharacterSelect.Instance.GetRandomUnlockedChar (), transform.position, transform.rotation);
			}
		}
		// Covers the case where no prefab was selected.
		if(mPlayer == null)
		{
			mPlayer = Instantiate (CharacterSelect.Instance.GetRandomUnlockedChar (), transform.position, transform.rotation);
		}

		// Other scripts find the current character through this field, so it must be set before
		// the checks below.
		CharacterSelect.Instance.mActiveMonsterInstance = mPlayer;

		// FOR SPECIAL SOUND 
		if(CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().mName == CharacterNames.Roboter)
		{
			// These lookups throw if no RobotMusic or SnowingScript exists in the scene.
			FindObjectOfType<RobotMusic>().Set();
		}

		// FOR SPECIAL SNOW CHARACTER
		if(CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().mScenery == Scenery.ice)
		{
			FindObjectOfType<SnowingScript>().LetItSnow();
		}
	}
}
