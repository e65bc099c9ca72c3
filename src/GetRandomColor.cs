/*
 * Picks one random light colour at scene start and applies it to the main camera background, the
 * screenshot camera and the image when they are assigned, then resets points and sets the active
 * monster's jump step to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetRandomColor : MonoBehaviour
{

    public Image mImage;
    public Camera mScreenshotCam;
    // Use this for initialization
    void Start()
    {
        // Saturation is fixed at 0.18 and brightness ranges from 0.76 to 1 over any hue, which
        // gives pale colours.
        Color color = Random.ColorHSV(0f, 1f, 0.18f, 0.18f, 0.76f, 1f);
        Camera.main.backgroundColor= color;
        if (mScreenshotCam)
        {
            mScreenshotCam.backgroundColor = color;
        }
       
        if (mImage != null)
        {
            mImage.color = color;
           
        }

        Points.Instance.Reset();
        if (CharacterSelect.Instance.mActiveMonsterInstance)
        {
            CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<JumpingScript>().mJumpStepSize = 2;
        }
        
    }
}
