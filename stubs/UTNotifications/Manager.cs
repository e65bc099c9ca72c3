// Device notification stand-in for UTNotifications: the ids of the device's scheduled notifications
// (Manager.Instance.Scheduled); each change is printed as a `notification: ...` line; nothing is shown.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UTNotifications
{
	public class Manager
	{
		public static Manager Instance { get; } = new Manager();

		public HashSet<int> Scheduled { get; } = new HashSet<int>();

		// For Engine.Reset (called from the engine stand-in's StandIns.Reset).
		internal static void Reset()
		{
			Instance.Scheduled.Clear();
		}

		public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
		{
			return true;
		}

		public void ScheduleNotification(DateTime triggerDateTime, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null)
		{
			Schedule(triggerDateTime, 0, title, text, id);
		}

		public void ScheduleNotificationRepeating(DateTime firstTriggerDateTime, int intervalSeconds, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null)
		{
			Schedule(firstTriggerDateTime, intervalSeconds, title, text, id);
		}

		public void ScheduleNotificationRepeating(int firstTriggerInSeconds, int intervalSeconds, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null)
		{
			Schedule(DateTime.Now.AddSeconds(firstTriggerInSeconds), intervalSeconds, title, text, id);
		}

		/// <summary>
		/// Records the id and prints a line instead of scheduling on the device; userData and
		/// notificationProfile never reach here.
		/// </summary>
		void Schedule(DateTime time, int interval, string title, string text, int id)
		{
			Scheduled.Add(id);
			Console.Out.WriteLine("notification: " + id + " \"" + title + ": " + text + "\" at "
				+ time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + (interval > 0 ? ", every " + interval + " s" : ""));
		}

		public void CancelNotification(int id)
		{
			Scheduled.Remove(id);
			Console.Out.WriteLine("notification: cancel " + id);
		}

		public void CancelAllNotifications()
		{
			Scheduled.Clear();
			Console.Out.WriteLine("notification: cancel all");
		}
	}
}
