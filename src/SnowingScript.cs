/*
 * Turns the snow particle object on only when there is an active character that is unlocked or in
 * testing and whose scenery is ice. Every other case, including no active character, turns it off.
 * This runs at Start and again whenever LetItSnow is called.
 */
using UnityEngine;

public class SnowingScript : MonoBehaviour {

    public GameObject mParticleSystem;

	// Use this for initialization
    void Start()
    {
        LetItSnow();
    }

    public void LetItSnow()
    {
        if(CharacterSelect.Instance.mActiveMonsterInstance)
        {
            if (CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().mUnlocked || CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().MTesting)
            {
                if (CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().mScenery == Scenery.ice)
                {
                    mParticleSystem.SetActive(true);
                }
                else
                {
                    mParticleSystem.SetActive(false);
                }
            }
            else
            {
                mParticleSystem.SetActive(false);
            }
        }
        else
        {
            mParticleSystem.SetActive(false);
        }
     
    }
}
