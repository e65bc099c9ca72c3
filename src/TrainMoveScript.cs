/*
 * Moves the object toward lower z on each physics step except while paused. Below mMinZ it jumps
 * to mMaxZ, is shown and sounds the horn; past z -10 it is hidden.
 */
using UnityEngine;

public class TrainMoveScript : MonoBehaviour {

    public float mMaxZ;
    public float mMinZ;
    public float mSpeed;

    public AudioSource mHorn;

    float currentPosition;

	public void FixedUpdate () 
    {
        if (FSM.Instance.CurrentState != GameState.Pause)
        {
            // Equals mSpeed times fixedDeltaTime: with mSpeed 50 and a 0.02 s step the object
            // moves 1 unit per step.
            currentPosition = transform.position.z - (mSpeed / (1.0f / Time.fixedDeltaTime));

            if (currentPosition < mMinZ)
            {
                currentPosition = mMaxZ;

                GetComponent<MeshRenderer>().enabled = true;
                mHorn.Play();
            }

            transform.position = new Vector3(transform.position.x, transform.position.y, currentPosition);

            if (currentPosition < -10.0f)
            {
                GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }
}
