// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	public class DungeonMinimapChip : MonoBehaviour
	{
		public Image imageIcon;
	}
}
