// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	public class DungeonGimmick : MonoBehaviour
	{
		public DungeonChipId chipId;
		public int chipX;
		public int chipY;
		public DungeonGimmickType gimmickType;
		public int gimmickValue;
		public Image imageIcon;

		public void SetImageIndex(int index)
		{
		}
	}
}
