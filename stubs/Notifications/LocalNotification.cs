// Stand-in for the device's local-notification plug-in (the "LocalNotification plugin" that
// Dravetia.LocalNotificationService drives): no device here. It keeps what is scheduled, when it
// fires and whether it repeats daily, prints each, and CancelAll empties it.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class LocalNotification
{
	static readonly List<string> scheduled = new List<string>();

	// Fires once, the given number of seconds from now.
	public static void Schedule(int seconds, string message) {
		Keep("in " + seconds + " s at " + When(DateTime.Now.AddSeconds(seconds)) + ": " + message);
	}

	// Fires every day at the given local time, first at its next occurrence.
	public static void ScheduleDaily(int hour, int minute, string message) {
		DateTime next = DateTime.Today.AddHours(hour).AddMinutes(minute);
		if(next <= DateTime.Now) {
			next = next.AddDays(1);
		}
		Keep("daily at " + hour.ToString("00") + ":" + minute.ToString("00") + ", next " + When(next) + ": " + message);
	}

	public static void CancelAll() {
		Debug.Log("LocalNotification cleared " + scheduled.Count);
		scheduled.Clear();
	}

	static void Keep(string notification) {
		scheduled.Add(notification);
		Debug.Log("LocalNotification " + notification);
	}

	static string When(DateTime time) {
		return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}
}
