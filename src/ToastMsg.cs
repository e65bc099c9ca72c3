/*
 * Shows a toast through a Java helper object read from the activity's toast field, and posts the
 * call to the Android UI thread; on other platforms nothing is shown.
 */
using UnityEngine;

public class ToastMsg
{
    private static AndroidJavaObject toastMsg  = VibrationAndFlashlightActivity.activityObj.Get<AndroidJavaObject>("toast");

    public static void ShowToastMsg(string msg, int duration)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            toastMsg.Call("setContext", VibrationAndFlashlightActivity.activityObj);

            VibrationAndFlashlightActivity.activityObj.Call("runOnUiThread", new AndroidJavaRunnable(
                () =>
                {
                    toastMsg.Call("ShowMyToast", new object[2] { msg, duration });
                }
            ));
        }
    }
}
