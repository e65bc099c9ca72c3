/*
 * Wraps Java calls for vibration. It holds static handles to Unity's current activity and a lazily
 * read vibration helper used only on Android, plus a test menu of on-screen buttons. Vibrate calls
 * do nothing unless mEnableVibration is set.
 */
using UnityEngine;


static public class VibrationAndFlashlightActivity
{
	public static AndroidJavaClass activityClass = new AndroidJavaClass("com._91interactive.unityvibrateandflashlight.UnityVibrationAndFlashlightActivity");
	public static AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	/// <summary>
	/// Unity's current activity, read from the UnityPlayer class's currentActivity field; the toast
	/// and vibration helpers are fields read from it.
	/// </summary>
	public static AndroidJavaObject activityObj = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
}

public class Vibration
{
	/// <summary>
	/// Read once from the activity's vibration field, on first use behind the Android checks.
	/// </summary>
	private static AndroidJavaObject mVibration;
	private static AndroidJavaObject vibration { get { return mVibration ?? (mVibration = VibrationAndFlashlightActivity.activityObj.Get<AndroidJavaObject>("vibration")); } }
    /// <summary>
    /// Defaults to false, so no vibration happens until something sets it.
    /// </summary>
    public static bool mEnableVibration;

    public static bool HardwareHasFlashlight()
    {
        // Returns the Java helper's HardwareHasVibrator answer on Android and false on any other
        // platform.
        if(Application.platform == RuntimePlatform.Android)
        {
            return vibration.Call<bool>("HardwareHasVibrator");
        }
        return false;
    }

    public static void Vibrate(long milliseconds)
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            if (mEnableVibration)
            {
                vibration.Call("Vibrate", milliseconds);
            }
        }        
    }
	
    public static void Vibrate(long[] pattern, int repeat)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (mEnableVibration)
            {
                // The array is the argument list, so the Java side gets the pattern and the repeat
                // value as two arguments.
                object[] objs = new object[] { pattern, repeat };
                vibration.Call("Vibrate", objs);
            }
        }
    }
}//End Vibration

public class VibrationTest : MonoBehaviour {
	void Start () {
	
	}
	

	void Update () {
	
	}
	
	void OnGUI()
	{
		if (GUI.Button(new Rect(10, 10, 200, 50), "Vibration 50ms")) {
			Vibration.Vibrate(50);
		}
		if (GUI.Button(new Rect(10, 60, 200, 50), "Vibration 1000ms")) {
			Vibration.Vibrate(1000);
		}
		if (GUI.Button(new Rect(10, 110, 200, 50), "Vibration Pattern")) {
			long[] pattern = new long[20];
			for (int i = 0; i < 20; i++) {
				// Integer math rounds down to hundreds: Range gives 100 to 999, so 457 becomes 4
				// and then 400, giving durations of 100 to 900 ms.
				pattern[i] = Random.Range(100, 1000) / 100 * 100;
			}
			
			Vibration.Vibrate(pattern, 0);
		}
	}
}
