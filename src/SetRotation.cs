/*
 * Limits automatic screen rotation to the two landscape orientations when this object starts.
 */
using UnityEngine;

public class SetRotation : MonoBehaviour
{
	void Start()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		// AutoRotation lets the device turn between the orientations that are allowed above.
		Screen.orientation = ScreenOrientation.AutoRotation;
	}
}
