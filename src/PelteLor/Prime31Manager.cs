/*
 * Wraps Android local notifications from the EtceteraAndroid plugin in a singleton component.
 * ScheduleLocalNotification builds a notification configuration, hands it to the plugin and
 * returns the id it gets back, and CancelLocalNotification takes that id to withdraw the
 * notification. RegisterLocalNotification only logs.
 */
using UnityEngine;
using Prime31;
using CalviVio;


namespace PelteLor
{
	/// <summary>
	/// Prime31マネージャー.
	/// </summary>
	public class Prime31Manager : SingletonMonoBehaviour<Prime31Manager>
	{
		public Prime31Manager() {}

		/// <summary>
		/// ローカル通知の登録.
		/// </summary>
		public void RegisterLocalNotification()
		{
			Debug.Log ("RegisterLocalNotification");
			
			return;
		}

		/// <summary>
		/// ローカル通知のスケジュールを開始する.
		/// </summary>
		/// <param name="seconds">Seconds.</param>
		/// <param name="title">Title.</param>
		/// <param name="message">Message.</param>
		/// <param name="tickerText">Ticker text.</param>
		public int ScheduleLocalNotification(int seconds, string title, string message, string tickerText)
		{
			// The plugin's id is returned as it is, and callers keep it to cancel the notification
			// later.
			var notificationId = 0;
			Debug.Log("<color=#ff69b4>Prime31Manager.ScheduleLocalNotification " + seconds + "s, " + title + "</color>");
			
			// 通知の設定
			AndroidNotificationConfiguration config = new AndroidNotificationConfiguration(seconds, title, message, tickerText);
			// Every notification shares these fixed extra data, group key and small icon name.
			config.extraData = "ten-second-note";
			config.groupKey = "my-note-group";
			config.smallIcon = "ic_stat_notify_ap";

			notificationId = EtceteraAndroid.scheduleNotification( config );
			Debug.Log( "notificationId: " + notificationId );
			
			return notificationId;
		}

		
		/// <summary>
		/// ローカル通知のキャンセル.
		/// </summary>
		public void CancelLocalNotification(int notificationId)
		{
			Debug.LogWarning("<color=#ff69b4>CancelLocalNotification</color>");
			Debug.Log("<color=#ff69b4>Cancel Local Notification on Android. ID=" + notificationId + "</color>");
			
			EtceteraAndroid.cancelNotification(notificationId);
		}
	}
}
