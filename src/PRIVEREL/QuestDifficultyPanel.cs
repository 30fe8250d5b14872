/*
 * Fills a detail view for one dungeon from saved quest progress and master data for the chosen
 * area and dungeon. It passes names and statuses to the area and dungeon headers, then gives each
 * of three difficulty slots its action-point cost and status. Setup must run before any tap,
 * because a tap reports the area and dungeon ids that Setup stored. A tap on a difficulty is
 * forwarded only when both CharaCheck checks pass.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	public class QuestDifficultyPanel : CalviVio.SingletonMonoBehaviour<QuestDifficultyPanel>
	{
		/// <summary>
		/// Written by Setup and read by OnTapContent; both stay 0 until Setup has run.
		/// </summary>
		private int _areaId;
		private int _dungeonId;

		[SerializeField]
		private QuestAreaContent _areaContent;
		[SerializeField]
		private QuestDungeonContent _dungeonContent;
		[SerializeField]
		private QuestDifficultyContent _difficultyContent01;
		[SerializeField]
		private QuestDifficultyContent _difficultyContent02;
		[SerializeField]
		private QuestDifficultyContent _difficultyContent03;

		private Action<int,int,Difficulty> _onTapContent = (areaId, dungeonId, difficulty) => {};
		public Action<int,int,Difficulty> onTapContent
		{
			set { _onTapContent = value; }
		}

		private Action _onTapBack = () => {};
		public Action onTapBack
		{
			set { _onTapBack = value; }
		}

		public void Start ()
		{
		}

		public void Setup(int areaId, int dungeonId)
		{
			_areaId = areaId;
			_dungeonId = dungeonId;

			var progress = GameDataQuest.GetQuestProgress (_areaId, _dungeonId);

			var areaData = CalviVio.Singleton<MasterDataDungeon>.Instance.GetAreaData(_areaId);
			var dungeonData = CalviVio.Singleton<MasterDataDungeon>.Instance.GetDungeonData(_areaId, _dungeonId);
			var normalLevelData = CalviVio.Singleton<MasterDataDungeon>.Instance.GetDungeonLevelData(_areaId, dungeonId, Difficulty.Normal);
			var hardLevelData = CalviVio.Singleton<MasterDataDungeon>.Instance.GetDungeonLevelData(_areaId, dungeonId, Difficulty.Hard);
			var veryHardLevelData = CalviVio.Singleton<MasterDataDungeon>.Instance.GetDungeonLevelData(_areaId, dungeonId, Difficulty.VeryHard);

			var areaStatus = GameDataQuest.GetAreaQuestStatus(_areaId);
			var dungeonStatusAll = progress.GetStatusAll();

			var statusNormal = progress.GetStatusDifficulty(Difficulty.Normal);
			var statusHard = progress.GetStatusDifficulty(Difficulty.Hard);
			var statusVeryHard = progress.GetStatusDifficulty(Difficulty.VeryHard);

			// The area header gets the area-wide status, while the dungeon header below gets the
			// overall status plus each difficulty's status.
			_areaContent.Setup(areaData.areaId, areaData.dungeonId, CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage((TextId)areaData.nameTextIndex), areaStatus);
			_dungeonContent.Setup(dungeonData.areaId, dungeonData.dungeonId, CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage((TextId)dungeonData.nameTextIndex), dungeonStatusAll, statusNormal, statusHard, statusVeryHard);

			// The slots map in a fixed order: 01 is Normal, 02 is Hard and 03 is VeryHard, the
			// same mapping that GetQuestDifficultyContent uses.
			_difficultyContent01.Setup(normalLevelData.actionPoint, statusNormal);
			_difficultyContent02.Setup(hardLevelData.actionPoint, statusHard);
			_difficultyContent03.Setup(veryHardLevelData.actionPoint, statusVeryHard);
		}

		public QuestDifficultyContent GetQuestDifficultyContent(Difficulty difficulty)
		{
			switch(difficulty)
			{
			case Difficulty.Normal:
				return _difficultyContent01;
			case Difficulty.Hard:
				return _difficultyContent02;
			case Difficulty.VeryHard:
				return _difficultyContent03;
			default:
				// Any Difficulty value other than these three yields null.
				return null;
			}
		}

		public void OnTapContent(QuestDifficultyContent content)
		{
			// Both checks must return true; because of &&, checkNoneWeapon is not called when
			// checkInventory fails. Otherwise the tap is dropped without calling the callback.
			if(CalviVio.SingletonMonoBehaviour<CharaCheck>.Instance.checkInventory(SceneId.Quest) && CalviVio.SingletonMonoBehaviour<CharaCheck>.Instance.checkNoneWeapon()) {
				_onTapContent(_areaId, _dungeonId, content.difficulty);
			}
		}

		public void OnTapBack()
		{
			_onTapBack();
		}
	}
}
