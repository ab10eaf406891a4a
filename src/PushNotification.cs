/*
 * Schedules and cancels Android local notifications and manages Google Cloud Messaging
 * registration through Prime31 plugins, behind a static facade. Enabling creates a GCMListener,
 * which attaches handlers to the manager's events and starts registration. Disabling cancels every
 * pending notification and detaches the listener. Local notifications are keyed by a number
 * derived from the message text, so scheduling the same text again replaces the earlier one.
 * WaitForIdle lets a coroutine pause until registration succeeds or fails.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public static class PushNotification
{
	private static bool enabled;
	private static GCMListener listener;
	
	private static bool initialized = false;

	/// <summary>
	/// Only the first call has any effect. A first call with false changes nothing, because enabled
	/// already starts false.
	/// </summary>
	public static void Initialize(bool a)
	{
		if (initialized) {
			return;
		}

		SetEnabled(a);
		
		initialized = true;
	}

	public static void SetEnabled(bool enabled)
	{
		// Returning on an unchanged value keeps a second listener from registering on top of the
		// first.
		if (PushNotification.enabled == enabled) {
			return;
		}
		
		Debug.Log(String.Format("[PUSH] SetEnabled({0})", enabled));
		
		if (enabled) {
			listener = new GCMListener();
			listener.StartInitialize();
		} else {
			EtceteraAndroid.cancelAllNotifications();
			if (listener != null) {
				listener.Destroy();
				listener = null;
			}
		}
		
		PushNotification.enabled = enabled;
	}
	
	public static void PushLocal(string msg, TimeSpan span)
	{
		PushLocal(msg, DateTime.Now + span);
	}

	public static void PushLocal(string msg, DateTime time)
	{
		if (!enabled) {
			return;
		}

		Debug.Log(String.Format("[PUSH] PushLocal({0}, {1})", msg, time.ToString()));
		
		int id = GetNotificationId(msg);
		EtceteraAndroid.cancelNotification(id);
		// The delay is the number of whole seconds left until the given time, truncated.
		// Cancelling first means a reschedule of the same message replaces the earlier one rather
		// than adding another.
		EtceteraAndroid.scheduleNotification((long)(time-DateTime.Now).TotalSeconds, "METAL MAX FIREWORKS", msg, msg, null, id);
	}

	public static void CancelLocal(string msg)
	{
		if (!enabled) {
			return;
		}

		Debug.Log(String.Format("[PUSH] CancelLocal({0})", msg));
		
		int id = GetNotificationId(msg);
		EtceteraAndroid.cancelNotification(id);
	}

	private static int GetNotificationId(string str)
	{
		// Casting to ushort keeps the low 16 bits, 0 to 65535, and adding 1 gives 1 to 65536. Ids
		// therefore never equal 0, the id used for forwarded remote notifications. Texts whose
		// hashes agree in those 16 bits share an id.
		int hash = (ushort)str.GetHashCode();
		return hash + 1;
	}
	
	public static string GetPushKey()
	{
		// With no listener, the NullReferenceException is logged and an empty string is returned.
		// Before registration ends, the listener answers with a placeholder text.
		try {
			return listener.PushKey;
		} catch (System.Exception ex) {
			Debug.LogError(ex);
		}
		
		return string.Empty;
	}
	
	public static IEnumerator WaitForIdle()
	{
		if (listener != null) {
			// Gives up after 15 seconds of real time, so a registration that never reports back
			// cannot hold the coroutine forever.
			float timeout = Time.realtimeSinceStartup + 15; 
			while(!listener.IsReady) {
				if (timeout < Time.realtimeSinceStartup)
					break;
				
				yield return null;
			}
		}
	}
}

class GCMListener
{
	private bool isReady;
	private string pushKey = null;
	
	public GCMListener()
	{
	}

	public void StartInitialize()
	{
		// Throws once registration has reported, until Destroy clears the flag.
		if (isReady) {
			throw new System.InvalidOperationException();
		}

		Prime31.GoogleCloudMessagingManager.registrationSucceededEvent += OnRegistrationSucceeded;
		Prime31.GoogleCloudMessagingManager.registrationFailedEvent += OnRegistrationFailed;
		Prime31.GoogleCloudMessagingManager.notificationReceivedEvent += OnNotificationReceived;
		Prime31.GoogleCloudMessagingManager.unregistrationSucceededEvent += OnUnregistrationSucceeded;
		Prime31.GoogleCloudMessagingManager.unregistrationFailedEvent += OnUnregistrationFailed;

		Prime31.GoogleCloudMessaging.register("YOUR_GCM_SENDER_ID");
	}
	
	private void OnUnregistrationFailed(string obj)
	{
		Debug.LogError("unregistrationFailedEvent()" + obj);
	}

	private void OnUnregistrationSucceeded()
	{
		Debug.LogError("unregistrationSucceededEvent()");
	}

	private void OnNotificationReceived(Dictionary<string, object> dict)
	{
		Debug.Log("notificationReceivedEvent");
		
		EtceteraAndroid.scheduleNotification(1L, dict["title"].ToString(), dict["subtitle"].ToString(), dict["tickerText"].ToString(), null, 0);
	}
			
	private void OnRegistrationFailed(string obj)
	{
		Debug.LogWarning("registrationFailedEvent(" + obj + ")");
		
		// Failure also counts as ready, so WaitForIdle stops waiting and PushKey returns null.
		isReady = true;
		pushKey = null;
	}
	
	private void OnRegistrationSucceeded(string arg0)
	{
		Debug.Log("registrationSucceededEvent(" + arg0 + ")");
		
		pushKey = arg0;
		
		Prime31.GoogleCloudMessaging.checkForNotifications();

		isReady = true;
	}

	public void Destroy()
	{
		// Also before registration finishes, so that no handler stays attached to a dropped
		// listener.
		Prime31.GoogleCloudMessaging.unRegister();

		Prime31.GoogleCloudMessagingManager.registrationSucceededEvent -= OnRegistrationSucceeded;
		Prime31.GoogleCloudMessagingManager.registrationFailedEvent -= OnRegistrationFailed;
		Prime31.GoogleCloudMessagingManager.notificationReceivedEvent -= OnNotificationReceived;
		Prime31.GoogleCloudMessagingManager.unregistrationSucceededEvent -= OnUnregistrationSucceeded;
		Prime31.GoogleCloudMessagingManager.unregistrationFailedEvent -= OnUnregistrationFailed;
		
		pushKey = null;
		isReady = false;
	}

	public bool IsReady {
		get {
			return isReady;
		}
	}
	
	public string PushKey {
		get {
			if (!isReady) {
				return "initializing...";
			}
			else {
				return pushKey;
			}
		}
	}
}
