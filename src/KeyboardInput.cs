/*
 * Only while the game state is Playing, polls the D and A keys each frame and forwards their
 * presses and releases to the character controller's RD, LD, RU and LU.
 */
using UnityEngine;

public class KeyboardInput : MonoBehaviour {

    public CharacterControllerScript mCharacterController;

    // Update is called once per frame
    void Update () {
        

        if (FSM.Instance.CurrentState == GameState.Playing) {
            CheckForInput();
        }
	}

    void CheckForInput()
    {
        // Presses and releases are separate checks, so a key pressed and released in the same
        // frame triggers both calls.
        if (Input.GetKeyDown(KeyCode.D))
        {
            mCharacterController.RD();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            mCharacterController.LD();
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            mCharacterController.RU();
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            mCharacterController.LU();
        }
        if (Input.GetKeyUp(KeyCode.Escape)) { 
            
        }
    }
}
