/*
 * Assembly-internal enum listing achievement kinds, numbered from 0.
 */
using UnityEngine;

namespace PRIVEREL
{
	#region Achive

	/// <summary>
	/// 実績種別.
	/// </summary>
	enum AchiveKind
	{
		Level,

		Character,
		CharaLv,

		CrearNormal,
		CrearHard,
		CrearExtra,

		CrearArea,
		CrearQuest,
		MonsterCrush,

		Money,

		Knife,
		Sword,
		Axe,
		Armor,

		KnifeLv,
		SwordLv,
		AxeLv,
		ArmorLv,

		Upgrade,
		Evolution,

		ThrowKnife,
		ThrowSword,
		ThrowAxe,

		Arena,

		Pet,
		PetLv,

		/// <summary>
		/// Not a kind: its value, 26, is the count of kinds before it.
		/// </summary>
		Max
	}

	#endregion
}
