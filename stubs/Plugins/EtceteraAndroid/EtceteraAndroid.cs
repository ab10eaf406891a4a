// Stand-in for Prime31's EtceteraAndroid local notifications: scheduled notifications are kept in a
// list and never shown.
using System;
using System.Collections.Generic;

public static class EtceteraAndroid
{
	public class Notification
	{
		public DateTime time;
		public string title;
		public string subtitle;
		public string tickerText;
		public string extraData;
		public int requestCode;
	}

	/// <summary>
	/// The stub's own record; the plug-in itself keeps no list but hands each notification to
	/// Android.
	/// </summary>
	public static readonly List<Notification> scheduled = new List<Notification> ();

	public static void scheduleNotification (long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
	{
		scheduled.Add (new Notification {
			time = DateTime.Now.AddSeconds (secondsFromNow),
			title = title,
			subtitle = subtitle,
			tickerText = tickerText,
			extraData = extraData,
			requestCode = requestCode,
		});
	}

	public static void cancelNotification (int requestCode)
	{
		scheduled.RemoveAll (n => n.requestCode == requestCode);
	}

	public static void cancelAllNotifications ()
	{
		scheduled.Clear ();
	}
}
