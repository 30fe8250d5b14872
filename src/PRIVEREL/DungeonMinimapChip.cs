using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// One cell of the minimap; its icon shows once the chip has been seen.
	/// </summary>
	public class DungeonMinimapChip : MonoBehaviour
	{
		public Image imageIcon;
	}
}
