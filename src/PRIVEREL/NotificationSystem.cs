using System;
using CalviVio;
using PelteLor;

namespace PRIVEREL
{
	/// <summary>
	/// The local "action points full" notification: called after action points are spent, it
	/// cancels the pending one and, while the switch is on, schedules one at the time the points
	/// are full again.
	/// </summary>
	public class NotificationSystem : Singleton<NotificationSystem>
	{
		public void SetAPNotification()
		{
			GameData gameData = GameDataManager.Instance.GameData;
			Prime31Manager.Instance.CancelLocalNotification(gameData.localNotificationId);
			// The option switch in the menu turns the notification off.
			if (!gameData.APLocalPushFlag)
			{
				return;
			}

			int seconds = (int)(DateTime.Parse(gameData.recoveryActionPointTime) - DateTime.Now).TotalSeconds;
			MasterDataText text = MasterDataText.Instance;
			gameData.localNotificationId = Prime31Manager.Instance.ScheduleLocalNotification(seconds,
				text.GetLocalizedTextFromCurrentLanguage(TextId.LocalNotificationTitle),
				text.GetLocalizedTextFromCurrentLanguage(TextId.LocalNotificationMessage),
				text.GetLocalizedTextFromCurrentLanguage(TextId.LocalNotificationTickerText));
		}
	}
}
