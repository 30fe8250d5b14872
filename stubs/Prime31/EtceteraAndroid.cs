// Stand-in for the Prime31 Etcetera plug-in (namespace Prime31): local notifications are a device,
// so scheduled notifications are only kept in a list, by id.
using System.Collections.Generic;

namespace Prime31
{
	public class AndroidNotificationConfiguration
	{
		public long secondsFromNow;
		public string title;
		public string subtitle;
		public string tickerText;
		public string extraData;
		public string groupKey;
		public string smallIcon;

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
		public static readonly Dictionary<int, AndroidNotificationConfiguration> scheduledNotifications = new Dictionary<int, AndroidNotificationConfiguration>();
		private static int _lastId;

		public static int scheduleNotification(AndroidNotificationConfiguration config)
		{
			_lastId++;
			scheduledNotifications.Add(_lastId, config);
			return _lastId;
		}

		public static void cancelNotification(int notificationId)
		{
			scheduledNotifications.Remove(notificationId);
		}
	}
}
