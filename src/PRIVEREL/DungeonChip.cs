using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// One map chip of the corridor layer. A corridor id is named after its open sides
	/// (ChipU, ChipR, ..., ChipURDL); walls and empty chips are open nowhere.
	/// </summary>
	public class DungeonChip : MonoBehaviour
	{
		public DungeonChipId chipId;
		public int chipX;
		public int chipY;

		public bool IsMoveDirection(InputDirection direction)
		{
			if (chipId < DungeonChipId.ChipU || chipId > DungeonChipId.ChipURDL)
			{
				return false;
			}
			string sides = chipId.ToString().Substring("Chip".Length);
			switch (direction)
			{
				case InputDirection.Up: return sides.Contains("U");
				case InputDirection.Right: return sides.Contains("R");
				case InputDirection.Down: return sides.Contains("D");
				case InputDirection.Left: return sides.Contains("L");
			}
			return false;
		}
	}
}
