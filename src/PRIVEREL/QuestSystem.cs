/*
 * Decides whether a quest can start by comparing the dungeon's action-point cost with the player's
 * current and maximum AP, deducts the cost on success, and returns a StartQuestResult carrying a
 * code, a success flag and a localized message. The movie-reward pair shares a cooldown timestamp
 * stored as a string in the game data. WatchMovieRewardProcess writes it and recovers AP, and
 * CanWatchMovieReward reads it back to decide whether StartQuest may offer a recovery.
 */
using CalviVio;
using System.Linq;
using UnityEngine;

namespace PRIVEREL {

	public class QuestSystem {

		public enum ResultCodeStartQuest {
			None,
			RunningOutOfActionPoint,
			ShortageOfActionPoint
		}

		public static StartQuestResult StartQuest(int areaId, int dungeonId, Difficulty difficulty) {

			var result = new StartQuestResult();
			var gameData = Singleton<GameDataManager>.Instance.GameData;

			// 必要とするAP
			DungeonLevelData dungeonLevel = Singleton<MasterDataDungeon>.Instance.GetDungeonLevelData(areaId, dungeonId, difficulty);
			int needActionPoint = dungeonLevel.actionPoint;

			// 現在のAP
			int currentAP = GameDataPlayer.GetActionPoint();
			// プレイヤーのAPMAX
			int currentMaxAP = GameDataPlayer.GetMaxActionPoint();

			// Example: cost 10, current 4, max 30 and the cooldown passed gives
			// RunningOutOfActionPoint, which offers a movie. With max 8 the cost cannot fit even
			// after recovery, so ShortageOfActionPoint is returned whatever the cooldown.
			if (currentAP < needActionPoint) {
				if (currentMaxAP < needActionPoint) {
					result.Setup(ResultCodeStartQuest.ShortageOfActionPoint);
				} else if (CanWatchMovieReward()) {
					result.Setup(ResultCodeStartQuest.RunningOutOfActionPoint);
				} else {
					result.Setup(ResultCodeStartQuest.ShortageOfActionPoint);
				}
				return result;
			}

			// AP消費
			if (GameDataPlayer.DecreaceActionPoint(needActionPoint) == false) {
				result.Setup(ResultCodeStartQuest.ShortageOfActionPoint);
				return result;
			}

			return result;
		}

		public static void WatchMovieRewardProcess() {
			var gameData = Singleton<GameDataManager>.Instance.GameData;
			// 3600 * 3 seconds puts the next allowed view three hours from now;
			// CanWatchMovieReward returns false until then.
			var dt = System.DateTime.Now.AddSeconds(3600 * 3);
			gameData.canWatchActionPointMovieRewardTime = dt.ToString();
			GameDataPlayer.RecoveryActionPoint();
		}

		public static bool CanWatchMovieReward() {
			var gameData = Singleton<GameDataManager>.Instance.GameData;
			var dt = System.DateTime.Parse(gameData.canWatchActionPointMovieRewardTime);
			if (System.DateTime.Now < dt) {
				return false;
			}
			return true;
		}

		public abstract class ShopActionResult<T> {
			public T code;
			public bool isSuccess = true;
			public string message = string.Empty;
		}

		public class StartQuestResult : ShopActionResult<ResultCodeStartQuest> {
			public StartQuestResult() {
				Setup(ResultCodeStartQuest.None);
			}
			public void Setup(ResultCodeStartQuest code) {
				var setup = new[] {
					new{ success = true, code = ResultCodeStartQuest.None, text = string.Empty },
					new{ success = false, code = ResultCodeStartQuest.RunningOutOfActionPoint, text = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.QuestActionPointConfirm)},
					new{ success = false, code = ResultCodeStartQuest.ShortageOfActionPoint, text = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.QuestShortageAP)},
				};
				// The table has a row for every ResultCodeStartQuest value, so First always finds
				// a match; only None marks success and carries an empty message.
				var ret = setup.Where(x => x.code == code).First();
				this.code = ret.code;
				this.isSuccess = ret.success;
				this.message = ret.text;
			}
		}
	}
}
