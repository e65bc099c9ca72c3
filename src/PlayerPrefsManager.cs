using System;
using UnityEngine;

/// <summary>
/// Holds a version string field and a static copy; Awake is empty.
/// </summary>
public class PlayerPrefsManager : MonoBehaviour {
	public String mVersionStringWrapper;
	public static string mVersionString;

	void Awake() {
	}
}
