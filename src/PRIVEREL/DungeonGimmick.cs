using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// A gimmick on the map (gate, monster or chest) from the "gimmick" layer; gimmickValue comes
	/// from the "value" layer (tile - EventValueOffset) and picks the chest's rare-drop row.
	/// </summary>
	public class DungeonGimmick : MonoBehaviour
	{
		public DungeonChipId chipId;
		public int chipX;
		public int chipY;
		public DungeonGimmickType gimmickType;
		public int gimmickValue;
		public Image imageIcon;

		/// <summary>
		/// Images by index: 0 as placed, 1 used (an opened chest).
		/// </summary>
		[SerializeField]
		private List<Sprite> _sprites = new List<Sprite>();

		public void Setup(DungeonChipId id, int x, int y, int value)
		{
			chipId = id;
			chipX = x;
			chipY = y;
			gimmickValue = value;
			if (id == DungeonChipId.GimmickStart || id == DungeonChipId.GimmickGoal)
			{
				gimmickType = DungeonGimmickType.Gate;
			}
			else if (id == DungeonChipId.GimmickMonster || id == DungeonChipId.GimmickBoss)
			{
				gimmickType = DungeonGimmickType.Monster;
			}
			else if (id >= DungeonChipId.GimmickTresureCommon && id <= DungeonChipId.GimmickTresureMedal)
			{
				gimmickType = DungeonGimmickType.Tresure;
			}
			SetImageIndex(0);
		}

		public void SetImageIndex(int index)
		{
			if (index < _sprites.Count)
			{
				imageIcon.sprite = _sprites[index];
			}
		}
	}
}
