/*
 * Builds a list of tappable area entries. It clones a template entry once for each area that
 * GameDataQuest reports as open, and forwards taps on entries, or on the back control, to
 * callbacks set from outside. LoadRoutine must run before GetQuestAreaContent can find anything.
 * Each run destroys the previous clones first, so repeated loads do not pile up entries.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;

namespace PRIVEREL
{
	public class QuestAreaPanel : CalviVio.SingletonMonoBehaviour<QuestAreaPanel>
	{
		[SerializeField]
		private QuestAreaContent _dummyContent;

		[SerializeField]
		private GameObject _questAreaView;

		/// <summary>
		/// Defaults to a no-op, so a tap before a callback is assigned does nothing instead of
		/// throwing.
		/// </summary>
		private Action<int> _onTapContent = (areaId) => {};
		public Action<int> onTapContent
		{
			set { _onTapContent = value; }
		}

		private Action _onTapBack = () => {};
		public Action onTapBack
		{
			set { _onTapBack = value; }
		}

		private List<QuestAreaContent> _questAreaContents = new List<QuestAreaContent>();

		public GameObject questAreaView
		{
			get { return _questAreaView; }
		}

		public QuestAreaContent GetQuestAreaContent(int areaId)
		{
			// Returns null when no loaded entry has that areaId, for example an area that was
			// closed and so never cloned.
			return _questAreaContents.Find( x => x.areaId == areaId );
		}

		public System.Collections.IEnumerator LoadRoutine()
		{
			yield return 0;

			_questAreaContents.ForEach( x => {
				DestroyImmediate(x.gameObject);
			} );
			_questAreaContents.Clear();

			var areaDataList = CalviVio.Singleton<MasterDataDungeon>.Instance.GetAreaDataList();

			// Sorts areas so that ids 1, 2, 3 become 3, 2, 1; clones are parented in this order.
			areaDataList = areaDataList.OrderByDescending( x => x.areaId ).ToList();
			foreach(DungeonAreaData data in areaDataList)
			{
				if(GameDataQuest.IsOpenArea(data.areaId) == false) continue;

				var areaStatus = GameDataQuest.GetAreaQuestStatus(data.areaId);

				var content = GameObject.Instantiate(_dummyContent);

				content.gameObject.SetActive(true);
				content.transform.SetParent(_dummyContent.transform.parent, false);
				content.onTapContent = OnTapContent;
				content.Setup(data.areaId, data.dungeonId, CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage((TextId)data.nameTextIndex), areaStatus);

				_questAreaContents.Add(content);
			}

			// Hides the template after cloning so it never shows as an extra entry; each clone was
			// activated on its own.
			_dummyContent.gameObject.SetActive(false);
		}

		public void OnTapContent(int areaId)
		{
			_onTapContent(areaId);
		}

		public void OnTapBack()
		{
			_onTapBack();
		}
	}
}
