/*
 * StartRainbow turns the trail object on once; later calls do nothing.
 */
using UnityEngine;

public class RainbowScrpt : MonoBehaviour
{
    public GameObject mTrailrenderer;
    private bool mActivated;

    public void StartRainbow()
    {
        if (!mActivated)
        {
            mTrailrenderer.SetActive(true);
            mActivated = true;
        }
    }
}
