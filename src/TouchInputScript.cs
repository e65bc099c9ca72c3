/*
 * Turns the first two screen touches into left and right press and release calls on the character
 * controller while playing. A touch on the right half presses right and one on the left half
 * presses left. Two flags remember which side is held, so a release reaches the right side.
 * Pausing or dying clears both flags without sending releases.
 */
using UnityEngine;

public class TouchInputScript : MonoBehaviour {

	public CharacterControllerScript mCharacterController;

	/// <summary>
	/// Set on a press and cleared on the matching release, or on pause or death.
	/// </summary>
	private bool mLeftPressed;
    private bool mRightPressed;
	
	// Update is called once per frame
	void Update () 
	{
        if (FSM.Instance.CurrentState == GameState.Playing)
        {
            if (Input.touchCount > 0)
            {
                // Only touches 0 and 1 are read; a third finger is ignored.
                Touch touch = Input.touches[0];
                Vector2 position = touch.position;

                // Screen.width / 2 is integer division: with a width of 1080 the split is at 540,
                // and a touch at exactly 540 counts as left.
                if (position.x > Screen.width / 2)
                {
                    // Moved and Stationary phases match no case, so dragging never changes the
                    // held side.
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            mCharacterController.RD();
                            mRightPressed = true;
                            break;

                        // A release or a cancelled touch frees whichever side is held, so a finger
                        // that crossed the middle still sends a release.
                        case TouchPhase.Canceled:
                        case TouchPhase.Ended:
                            if (mRightPressed)
                            {
                                mCharacterController.RU();
                                mRightPressed = false;
                            }
                            else if (mLeftPressed)
                            {
                                mCharacterController.LU();
                                mLeftPressed = false;
                            }
                            // If neither flag is set, the release sends nothing.
                            break;
                    }
                }
                else
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            mCharacterController.LD();
                            mLeftPressed = true;
                            break;

                        case TouchPhase.Canceled:
                        case TouchPhase.Ended:
                            // A left-half release checks the left flag first, the mirror of the
                            // right half.
                            if (mLeftPressed)
                            {
                                mCharacterController.LU();
                                mLeftPressed = false;
                            }
                            else if (mRightPressed)
                            {
                                mCharacterController.RU();
                                mRightPressed = false;
                            }
                            break;
                    }
                }
            }

            // The second touch follows the same rules, so two fingers on opposite halves can hold
            // both sides at once.
            if (Input.touchCount > 1)
            {
                Touch touch = Input.touches[1];
                if (touch.position.x > Screen.width / 2)
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            mCharacterController.RD();
                            mRightPressed = true;
                            break;

                        case TouchPhase.Canceled:
                        // For example, the left finger is touch 0 and the right finger touch 1.
                        // Lifting the right one ends on the right half, sends RU and leaves the
                        // left side held.
                        case TouchPhase.Ended:
                            if (mRightPressed)
                            {
                                mCharacterController.RU();
                                mRightPressed = false;
                            }
                            else if (mLeftPressed)
                            {
                                mCharacterController.LU();
                                mLeftPressed = false;
                            }
                            break;
                    }
                }
                else
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            mCharacterController.LD();
                            mLeftPressed = true;
                            break;

                        case TouchPhase.Canceled:
                        case TouchPhase.Ended:
                            if (mLeftPressed)
                            {
                                mCharacterController.LU();
                                mLeftPressed = false;
                            }
                            else if (mRightPressed)
                            {
                                mCharacterController.RU();
                                mRightPressed = false;
                            }
                            break;
                    }
                }
            }
        }
        else if(FSM.Instance.CurrentState == GameState.Pause || FSM.Instance.CurrentState == GameState.Dead)
        {
            // Flags are cleared without calling RU or LU; any other state leaves them as they are.
            mRightPressed = false;
            mLeftPressed = false;
        }
	}
}
