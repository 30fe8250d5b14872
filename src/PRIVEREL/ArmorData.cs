/*
 * Holds one armor's row as five ints: id, name text index, rarity, price and shop area.
 */
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// 防具データ構造体.
	/// </summary>
	public struct ArmorData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int			armorId;
		public int			nameTextIndex;
		public int			rarity;
		public int			price;
		public int			shopArea;
	}
}
