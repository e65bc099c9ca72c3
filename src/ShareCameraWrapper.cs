/*
 * Holds a camera reference so that Share can find the share camera with FindObjectOfType and read
 * its render texture.
 */
using UnityEngine;

public class ShareCameraWrapper : MonoBehaviour
{
	public Camera mShareCamera;
}
