/*
 * Saves a screenshot whose name holds the local time; the fields aren't zero-padded, so five past
 * the hour is written as 5.
 */
using System;
using UnityEngine;

public class TakeScreenshot : MonoBehaviour
{
    public static void TakeScreen()
    {
        DateTime time = DateTime.Now;
        string stringTime = time.Year + "-" + time.Month + "-" + time.Day + "_" + time.Hour + "." + time.Minute + "." + time.Second;

        var nameStart = "BopNHOp_Start_" + stringTime + ".png";
        Application.CaptureScreenshot(nameStart);
    }
}
