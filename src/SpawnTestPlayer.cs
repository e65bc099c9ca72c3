/*
 * Spawns one display copy of the character chosen for testing at this object's position and
 * rotation. The copy spins in place and plays its idle animation, and mSpawning blocks any further
 * spawns.
 */
using UnityEngine;

public class SpawnTestPlayer : MonoBehaviour {

    public GameObject mSpawnPlace;
    public GameObject mPlayer;
    public bool mSpawning;

    public void Spawn()
    {
        if (!mSpawning)
        {
            mSpawning = true;
            mPlayer = Instantiate(CharacterSelect.Instance.mCharactersAvailable[CharacterSelect.Instance.mTestCharIndex], transform.position, transform.rotation);
            // Every position and rotation axis stays frozen except rotation about Y, so physics
            // cannot move the copy.
            mPlayer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll &  ~RigidbodyConstraints.FreezeRotationY;
            mPlayer.AddComponent<SpinningScript>().mYDiff = 1;
            mPlayer.GetComponent<SpinningScript>().mSpinAlways = true;
            mPlayer.GetComponent<JumpingScript>().mAnimation.Play(mPlayer.GetComponent<JumpingScript>().mIdleAnimation.name);
            
        }
    }
}
