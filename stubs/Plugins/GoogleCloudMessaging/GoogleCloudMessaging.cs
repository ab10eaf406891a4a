// Stand-in for Prime31's Google Cloud Messaging plug-in: there is no push service here, so
// registration fails as it does on a device without one, and no notification ever arrives.
namespace Prime31
{
	public static class GoogleCloudMessaging
	{
		public static void register (string gcmSenderId)
		{
			if (GoogleCloudMessagingManager.registrationFailedEvent != null) {
				GoogleCloudMessagingManager.registrationFailedEvent ("SERVICE_NOT_AVAILABLE");
			}
		}

		public static void unRegister ()
		{
		}

		public static void checkForNotifications ()
		{
		}
	}
}
