// Stand-in for Prime31's GoogleCloudMessagingManager: the push plug-in's events.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleCloudMessagingManager
	{
		/// <summary>
		/// Plain delegate fields, which any class may invoke; Prime31 declares static events.
		/// </summary>
		public static Action<string> registrationSucceededEvent;
		public static Action<string> registrationFailedEvent;
		public static Action<Dictionary<string, object>> notificationReceivedEvent;
		public static Action unregistrationSucceededEvent;
		public static Action<string> unregistrationFailedEvent;
	}
}
