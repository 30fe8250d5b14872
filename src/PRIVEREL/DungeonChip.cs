// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
using UnityEngine;

namespace PRIVEREL
{
	public class DungeonChip : MonoBehaviour
	{
		public bool IsMoveDirection(InputDirection direction)
		{
			return false;
		}
	}
}
