/*
 * Shows one dungeon entry in a list. Setup stores the entry's area and dungeon ids, shows the
 * name, and toggles labels from the quest statuses. A click anywhere on the entry reports those
 * ids through onTapContent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PRIVEREL
{
	public class QuestDungeonContent : MonoBehaviour, IPointerClickHandler
	{
		private int _areaId;
		public int areaId
		{
			get { return _areaId; }
		}

		private int _dungeonId;
		public int dungeonId
		{
			get { return _dungeonId; }
		}

		[SerializeField]
		private Text _textDungeonName;
		[SerializeField]
		private Image _imageNewItemLabel;
		[SerializeField]
		private Image _imageClearLabel;
		[SerializeField]
		private Image _imageClearLevel01;
		[SerializeField]
		private Image _imageClearLevel02;
		[SerializeField]
		private Image _imageClearLevel03;

		private Action<int,int> _onTapContent = (areaId, dungeonId) => {};
		public Action<int,int> onTapContent
		{
			set { _onTapContent = value; }
		}

		public void Start ()
		{
		}

		public void Setup(int areaId, int dungeonId, string dungeonName, QuestStatus statusAll, QuestStatus statusNormal, QuestStatus statusHard, QuestStatus statusVeryHard)
		{
			_areaId = areaId;
			_dungeonId = dungeonId;

			_textDungeonName.text = dungeonName;

			// The New label and the overall clear label are optional and skipped when unassigned;
			// the three per-difficulty clear marks are used without a null check.
			if (_imageNewItemLabel != null)
			_imageNewItemLabel.gameObject.SetActive(statusNormal == QuestStatus.New);

			if (_imageClearLabel != null)
			_imageClearLabel.gameObject.SetActive(statusAll == QuestStatus.Cleared);

			_imageClearLevel01.gameObject.SetActive(statusNormal == QuestStatus.Cleared);
			_imageClearLevel02.gameObject.SetActive(statusHard == QuestStatus.Cleared);
			_imageClearLevel03.gameObject.SetActive(statusVeryHard == QuestStatus.Cleared);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			Debug.Log("OnPointerClick");
			// Reports the ids stored by Setup; before Setup, both are 0.
			_onTapContent(_areaId, _dungeonId);
		}
	}
}
