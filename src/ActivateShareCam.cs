using UnityEngine;

/// <summary>
/// Holds the share camera that a death switches on for the screenshot.
/// </summary>
public class ActivateShareCam : MonoBehaviour {

	public GameObject mShareCam;
}
