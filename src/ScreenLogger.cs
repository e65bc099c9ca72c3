/*
 * Keeps one persistent on-screen log. The first instance survives scene loads, and any later copy
 * destroys itself in Awake. While it is subscribed to Application.logMessageReceived, each message
 * is added to the top of a UI Text. Subscription starts in Awake only when mStartFromBeginning is
 * set; otherwise Subscribe and UnSubscribe switch it at runtime. Toggle only shows or hides the
 * background.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenLogger : MonoBehaviour
{
	public static ScreenLogger Instance;
	public string mMessage;
	public GameObject mBackground;
	public Text mText;
	public bool mStartFromBeginning;
	private bool mActivated;

	void Awake()
	{
		if(Instance)
			DestroyImmediate(gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);

			Instance = this;
			mActivated = true;
			if (mStartFromBeginning) 
			{
				// Removing before adding keeps Log from being registered twice; a double
				// registration would add every message twice.
				Application.logMessageReceived -= Log;
				Application.logMessageReceived += Log;
			}
           
		}
	}

	public void Toggle()
	{
		if(!mBackground.activeInHierarchy)
			mBackground.SetActive(true);
		else 
			mBackground.SetActive(false);
	}
		
    public void Subscribe()
    {
        Application.logMessageReceived -= Log;
        Application.logMessageReceived += Log;
        mActivated = true;
    }

    public void UnSubscribe()
    {
        Application.logMessageReceived -= Log;
        mActivated = false;
    }
	
	public void Log(string text, string stackTrace, LogType type)
	{
		mMessage = text;
		// The old text is appended after the new entry, so the newest message always appears
		// first.
		var log = mText.text;
		switch (type) 
		{
		case LogType.Error:
			// This message, like the warning checked below, is dropped and never shown.
			if (!text.Contains("String too long for TextMeshGenerator."))
				mText.text = "Error: " + stackTrace + ">>>>" + text + "\r\n" + log;
			break;
		case LogType.Assert:
			mText.text = "Assert: " + stackTrace + ">>>>" + text + "\r\n" + log;
			break;
		case LogType.Warning:
			if (!text.Contains("Skipping profile frame."))
				mText.text = "Warning: " + stackTrace + ">>>>" + text + "\r\n" + log;
			break;
		case LogType.Log:
			// Plain log entries leave out the stack trace, unlike the other types.
			mText.text = "Log: " + text + "\r\n" + log;
			break;
		case LogType.Exception:
			mText.text = "Exception: \r\n" + stackTrace + ">>>>" + text + "\r\n" + log;
			break;
		default:
			break;
		}
	}
}
