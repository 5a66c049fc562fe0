// Stand-in for Prime31's Etcetera plugin for Android: local notifications are kept in a list (and
// logged with their due time) instead of being handed to the phone; a share is only logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class AndroidNotificationConfiguration
	{
		public long secondsFromNow;
		public string title;
		public string subtitle;
		public string tickerText;
		public string smallIcon;
		public string largeIcon;

		public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
		{
			this.secondsFromNow = secondsFromNow;
			this.title = title;
			this.subtitle = subtitle;
			this.tickerText = tickerText;
		}
	}

	public static class EtceteraAndroid
	{
		public class ScheduledNotification
		{
			public int id { get; internal set; }
			public DateTime dueTime { get; internal set; }
			public AndroidNotificationConfiguration configuration { get; internal set; }
		}

		static List<ScheduledNotification> list;
		static int lastId;
		static List<ScheduledNotification> scheduled { get { return list ?? (list = new List<ScheduledNotification>()); } }

		/// <summary>The notifications scheduled and not cancelled, in scheduling order.</summary>
		public static IReadOnlyList<ScheduledNotification> scheduledNotifications
		{
			get { return scheduled; }
		}

		public static int scheduleNotification(AndroidNotificationConfiguration config)
		{
			ScheduledNotification notification = new ScheduledNotification
			{
				id = ++lastId,
				dueTime = DateTime.Now.AddSeconds(config.secondsFromNow),
				configuration = config
			};
			scheduled.Add(notification);
			Debug.Log("Notification " + notification.id + " scheduled for " + notification.dueTime.ToString("yyyy-MM-dd HH:mm:ss") + ": " + config.title + " / " + config.subtitle);
			return notification.id;
		}

		public static void cancelNotification(int notificationId)
		{
			if (scheduled.RemoveAll(n => n.id == notificationId) > 0)
				Debug.Log("Notification " + notificationId + " cancelled");
		}

		public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle)
		{
			Debug.Log("Share (" + chooserTitle + "): " + subject + " - " + text);
		}
	}
}
