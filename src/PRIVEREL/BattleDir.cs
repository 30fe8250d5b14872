using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// バトルの向き.
	/// </summary>
	public enum BattleDir
	{
		/// <summary>
		/// The side a combatant faces in battle.
		/// </summary>
		Left,
		Right
	}
}
