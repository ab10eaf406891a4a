using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

// The garage's day watch (Menu.StartDay): the game day starts at 05:00, and a new day is seen once.
public class DayChangeTests
{
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) PlayerLoop.Frame(1f / 30);
	}

	[Fact]
	public void NewDayStartsAtFiveAndIsSeenOnce()
	{
		const BindingFlags priv = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
		FieldInfo update = typeof(Menu).GetField("s_day_update", priv);
		MethodInfo startDay = typeof(Menu).GetMethod("StartDay", priv);
		int tutorial = UserWork.TutorialPoint;
		UserWork.TutorialPoint = 999;
		Menu.ResetStartDay();
		GameObject go = new GameObject("Menu");
		go.AddComponent<Camera>();
		Menu menu = go.AddComponent<Menu>();
		menu.enabled = false;               // the garage itself needs screens: only its day watch runs
		// Leaving for the map: the watch marks the day change without its dialog.
		typeof(Menu).GetField("s_day_quit", priv).SetValue(null, true);
		try
		{
			UserWork.SetServerTime(new DateTime(2026, 1, 1, 23, 0, 0));
			menu.StartCoroutine((IEnumerator)startDay.Invoke(menu, null));
			Frames(2);
			UserWork.SetServerTime(new DateTime(2026, 1, 2, 4, 59, 0));
			Frames(15);
			Assert.False((bool)update.GetValue(null));
			UserWork.SetServerTime(new DateTime(2026, 1, 2, 5, 0, 0));
			Frames(15);
			Assert.True((bool)update.GetValue(null));

			// Back at the title the watch starts again from the new day.
			Menu.ResetStartDay();
			menu.StartCoroutine((IEnumerator)startDay.Invoke(menu, null));
			Frames(15);
			Assert.False((bool)update.GetValue(null));
		}
		finally
		{
			UserWork.SetServerTime(DateTime.Now);
			UserWork.TutorialPoint = tutorial;
			Menu.ResetStartDay();
			UnityEngine.Object.DestroyImmediate(go);
		}
	}
}
