/*
 * On each physics step, turns the object mYDiff degrees about Y and keeps X and Z at zero. This
 * happens only when its character is unlocked or mSpinAlways is set.
 */
using UnityEngine;

public class SpinningScript : MonoBehaviour
{
    public float mYDiff;

    public bool mSpinAlways;

    void FixedUpdate()
    {
        if (GetComponent<PlayerBehaviour>().mUnlocked||mSpinAlways)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + mYDiff, 0));
        }

    }
}
