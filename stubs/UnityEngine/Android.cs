// Stand-in for the Unity engine: the Android Java bridge, answering as the game's device would. The activity's
// toast object prints `toast: MESSAGE`, its vibration object prints `vibrate: N ms` and has a vibrator,
// runOnUiThread runs at once, and the package manager finds no other app installed.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		protected AndroidJavaObject() { }

		/// <summary>A field of this Java object (the activity's "toast" or "vibration" object).</summary>
		public T Get<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

		public T Call<T>(string methodName, params object[] args)
		{
			switch (methodName)
			{
				case "runOnUiThread":
					((AndroidJavaRunnable)args[0])();
					break;
				case "getPackageManager":
					return (T)(object)new AndroidJavaObject();
				case "ShowMyToast":
					Console.Out.WriteLine("toast: " + args[0]);
					break;
				case "Vibrate":
					long[] pattern = args[0] as long[];
					Console.Out.WriteLine(pattern == null ? "vibrate: " + args[0] + " ms"
						: "vibrate: pattern " + string.Join(" ", pattern) + " ms, repeat " + args[1]);
					break;
				case "HardwareHasVibrator":
					return (T)(object)true;
			}
			// setContext, and getLaunchIntentForPackage: no app is installed.
			return default(T);
		}

		/// <summary>Releases the Java reference; nothing is held here.</summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		/// <summary>A static field (UnityPlayer.currentActivity).</summary>
		public T GetStatic<T>(string fieldName) { return Get<T>(fieldName); }
	}
}
