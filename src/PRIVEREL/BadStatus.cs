using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// 状態異常.
	/// </summary>
	public enum BadStatus
	{
		/// <summary>
		/// Order gives the indexes of CharacterParameter.tolerances; Max is that array's length.
		/// </summary>
		Poison,
		SealSkill,
		Paralysis,
		Death,

		Max
	}
}
