/*
 * Shows a frames-per-second counter that is recomputed about ten times a second and coloured red
 * below 15, yellow below 30 and green otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    private float updateRate = 10.0f;
    private int frameCount = 0;
    private float dt = 0.0f;

    public float fps = 0.0f;
    public Text mText;

    void Update()
    {
        frameCount++;
        dt += Time.deltaTime;
        // A window closes once more than 0.1 s has accumulated; for example, 6 frames over 0.12 s
        // gives 50 fps.
        if (dt > 1.0f / updateRate)
        {
            // Average over the frames counted since the last reading, then start a new window.
            fps = frameCount / dt;
            frameCount = 0;
            dt = 0.0f;
        }

        mText.text = ((int)fps).ToString();
        if(fps < 15) {
            mText.color = Color.red;
        } else if(fps < 30) {
            mText.color = Color.yellow;
        } else {
            mText.color = Color.green;            
        }
    }

}
