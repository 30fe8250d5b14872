using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// ペットジョブID.
	/// </summary>
	public enum PetJob
	{
		/// 攻撃.
		Attacker = 0,
		/// ヒール.
		Healer,
		/// お宝.
		TreasureHunter,
	}
}
