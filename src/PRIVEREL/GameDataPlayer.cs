/*
 * Static helpers over the shared GameData for experience, player level, medals and action points
 * (AP). AP is not stored as a count. recoveryActionPointTime holds the moment AP will be full
 * again, and current AP is derived from how far that moment lies ahead, one point per
 * RecoveryActionPointSeconds. Spending AP pushes the moment later and schedules a notification.
 * RecoveryActionPoint sets it to now, making AP full. Level data is the level-table row with the
 * highest experience threshold the total reaches.
 */
using System;
using System.Linq;
using CalviVio;
using PelteLor;
using PRIVEREL;
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// GameDataプレイヤーデータサンプルクラス
	/// </summary>
	public class GameDataPlayer
	{
		public const int RecoveryActionPointSeconds = 3*60;
		public const int RecoveryAdvertiseMinuts = 90;
		public const int inventoryMax = 999;

		/// <summary>
		/// Increace Player experience.
		/// </summary>
		public static void IncreaceExperience(int value)
		{
			GameData gameData = GameDataManager.Instance.GameData;
			gameData.experience = Mathf.Clamp(gameData.experience + value, 0, Constants.numMAX);
		}

		public static PlayerLevelData GetPlayerLevelData()
		{
			int exp = GameDataManager.Instance.GameData.experience;
			var table = MasterDataPlayer.Instance.GetLevelTable();
			// Picks the row with the largest threshold not above exp; First throws if every row's
			// threshold is above exp.
			PlayerLevelData data = table.Where(_ =>
				{
					return _.experience <= exp;
				}).OrderByDescending(_ =>
					{
						return _.experience;
					}).First();
			return data;
		}


		public static PlayerLevelData GetPlayerLevelDataFromTotalExperience(int totalExperience)
		{
			var table = MasterDataPlayer.Instance.GetLevelTable();
			PlayerLevelData data = table.Where(_ =>
				{
					return _.experience <= totalExperience;
				}).OrderByDescending(_ =>
				{
					return _.experience;
				}).First();
			return data;
		}

		public static PlayerLevelData GetPlayerLevelData(int level)
		{
			return MasterDataPlayer.Instance.GetPlayerLevelData(level);
		}

		public static void RecoveryActionPoint()
		{
			GameData gameData = GameDataManager.Instance.GameData;
			gameData.recoveryActionPointTime = DateTime.Now.ToString();

			// AP are now full, so the pending notification is cancelled and 0 marks none pending.
			Prime31Manager.Instance.CancelLocalNotification(gameData.localNotificationId);
			gameData.localNotificationId = 0;

		}

		public static bool DecreaceActionPoint(int value)
		{
            GameData gameData = GameDataManager.Instance.GameData;

            DateTime now = DateTime.Now;
			// If the full-recovery time has already passed, spending starts from now, so AP cannot
			// bank beyond full.
			DateTime time = DateTime.Parse(gameData.recoveryActionPointTime);

			if (time < now) 
			{
				time = now;
			}
			if (GetActionPoint() < value) {
				// AP足りない
				return false;
			}

			// Example: spending 10 from full sets the time to now plus 1800 s; GetActionPoint then
			// returns max minus ceil(1800/180) = max minus 10.
			int addSeconds = RecoveryActionPointSeconds * value;
			time = time.AddSeconds(addSeconds);

            gameData.recoveryActionPointTime = time.ToString();

			TimeSpan rt = time - DateTime.Now;
			int totalSec = (int)rt.TotalSeconds;

			NotificationSystem.Instance.SetAPNotification();
			return true;
		}

		public static int GetMedalCount()
		{
			GameData gameData = GameDataManager.Instance.GameData;
			return gameData.medal;
		}

		public static int GetMaxActionPoint()
		{
			GameData gameData = GameDataManager.Instance.GameData;
			return GetPlayerLevelData().actionPoint;
		}

		public static int GetActionPoint()
		{
			GameData gameData = GameDataManager.Instance.GameData;
			PlayerLevelData playerLevelData = GetPlayerLevelData();

			int max = playerLevelData.actionPoint;
			DateTime now = DateTime.Now;
			DateTime tmp = DateTime.Parse(gameData.recoveryActionPointTime);
			if (tmp < now)
			{
				return max;
			}
			TimeSpan ts = tmp - now;
			// Each partly recovered point counts as missing: 400 s remaining gives ceil(400/180) =
			// 3, so AP is max minus 3, never below 0.
			int recovery = Mathf.CeilToInt((float)ts.TotalSeconds / RecoveryActionPointSeconds);
            int limit = Mathf.Clamp(max - recovery, 0, max);

            return limit;
		}

		public static TimeSpan GetRemainActionPointTime()
		{
			GameData gameData = GameDataManager.Instance.GameData;
			DateTime now = DateTime.Now;
			DateTime tmp = DateTime.Parse(gameData.recoveryActionPointTime);
			TimeSpan ts = tmp - now;
			// Seconds until the next single point: 400 s remaining gives 400 % 180 = 40 s. Once
			// the full time has passed, ts is negative and so is the result.
			int second = (int)ts.TotalSeconds % RecoveryActionPointSeconds;
			TimeSpan ret = new TimeSpan(0, 0, second);
			return ret;
		}
		
	}
}
