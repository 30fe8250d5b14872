/*
 * Rebuilds the dungeon list for one area. It removes the previous entries, sets the chapter and
 * area-name texts, then clones a template entry for each dungeon whose overall status is not Hide,
 * in descending dungeonId order. Each entry's tap goes through OnTapContent to the callback set
 * from outside, and the back control uses its own callback. GetQuestDungeonContent only finds
 * entries made by the latest LoadDungeons call.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace PRIVEREL
{
	public class QuestDungeonPanel : CalviVio.SingletonMonoBehaviour<QuestDungeonPanel>
	{
		[SerializeField]
		private QuestDungeonContent _dummyContent;

		[SerializeField]
		private Text _dungeonChapterText;
		[SerializeField]
		private Text _dungeonAreaNameText;

		[SerializeField]
		private GameObject _dungeonAreaView;

		private Action<int,int> _onTapContent = (areaId, dungeonId) => {};
		public Action<int,int> onTapContent
		{
			set { _onTapContent = value; }
		}

		private Action _onTapBack = () => {};
		public Action onTapBack
		{
			set { _onTapBack = value; }
		}

		private List<QuestDungeonContent> _contents = new List<QuestDungeonContent>();

		public GameObject dungeonAreaView
		{
			get { return _dungeonAreaView; }
		}

		public void Start ()
		{
		}

		public void LoadDungeons(int areaId)
		{
			_contents.ForEach( x => {
				// Destroys old entries at once, so they are gone before new clones are added under
				// the same parent.
				DestroyImmediate(x.gameObject);
			} );
			_contents.Clear();

			DungeonAreaData areaData = CalviVio.Singleton<MasterDataDungeon>.Instance.GetAreaData(areaId);
			var dungeonDataList = CalviVio.Singleton<MasterDataDungeon>.Instance.GetDungeonDataList(areaId);

			// Builds the chapter text from a fixed text id in the current language, with areaId
			// passed as an extra argument.
			_dungeonChapterText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)2016,(LanguageColumnId)CalviVio.Singleton<LanguageManager>.Instance.Current, areaData.areaId);
			_dungeonAreaNameText.text = string.Format("{0}",CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage((TextId)areaData.nameTextIndex));

			dungeonDataList.OrderByDescending( x => x.dungeonId ).ToList().ForEach( x => {

				var progress = GameDataQuest.GetQuestProgress(areaId, x.dungeonId);

				var statusAll = progress.GetStatusAll();
				// This return exits only the lambda, so it skips just this hidden dungeon and the
				// loop goes on.
				if(statusAll == QuestStatus.Hide) return;

				var statusNormal = progress.GetStatusDifficulty(Difficulty.Normal);
				var statusHard = progress.GetStatusDifficulty(Difficulty.Hard);
				var statusVeryHard = progress.GetStatusDifficulty(Difficulty.VeryHard);

				var content = GameObject.Instantiate(_dummyContent);
				content.gameObject.SetActive(true);
				content.transform.SetParent(_dummyContent.transform.parent, false);
				content.onTapContent = OnTapContent;
				content.Setup(areaId, x.dungeonId, CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage((TextId)x.nameTextIndex), statusAll, statusNormal, statusHard, statusVeryHard);

				_contents.Add(content);
			} );

			// Hides the template so only the clones are visible.
			_dummyContent.gameObject.SetActive(false);
		}

		public QuestDungeonContent GetQuestDungeonContent(int dungeonId)
		{
			// Returns null for a dungeon that was hidden or not loaded by the last LoadDungeons
			// call.
			return _contents.Find( x => x.dungeonId == dungeonId );
		}

		public void OnTapContent(int areaId, int dungeonId)
		{
			_onTapContent(areaId, dungeonId);
		}

		public void OnTapBack()
		{
			_onTapBack();
		}
	}
}
