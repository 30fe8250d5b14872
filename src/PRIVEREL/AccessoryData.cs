/*
 * Two plain value structs with no logic. AccessoryData is one accessory's full row of ids, text
 * indices, price, rarity, eleven int rate fields, four tolerance flags and a shop area.
 * AccessoryStatusUp carries only the rate fields.
 */
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// アクセサリーデータ構造体.
	/// </summary>
	public struct AccessoryData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int			accessoryId;
		public int			nameTextIndex;
		public int			descriptionTextIndex;
		public int			price;
		public int			rarity;
		public int			gainHitpointRate;
		public int			gainBattlepointRate;
		public int			gainStrengthRate;
		public int			gainDefenceRate;
		public int			gainAgilityRate;
		public int			gainLuckRate;
		/// <summary>
		/// The four tolerance flags run Poison, Paralysis, SealSkill, Death, which is not the
		/// BadStatus enum order (Poison, SealSkill, Paralysis, Death).
		/// </summary>
		public bool			torerance_Poison;
		public bool			torerance_Paralysis;
		public bool			torerance_SealSkill;
		public bool			torerance_Death;
		public int			drainRate;
		public int			reduceBattlepointRate;
		public int			gainRecastRate;
		public int			gainExperienceRate;
		public int			gainAllParameterRate;
		public int			shopArea;
	}

	/// <summary>
	/// Repeats the eleven int rate fields of AccessoryData under the same names, without the id,
	/// text, price, rarity, tolerance or shop fields.
	/// </summary>
	public struct AccessoryStatusUp
	{
		public int 			gainHitpointRate;
		public int 			gainBattlepointRate;
		public int 			gainStrengthRate;
		public int 			gainDefenceRate;
		public int 			gainAgilityRate;
		public int 			gainLuckRate;
		public int 			drainRate;
		public int 			reduceBattlepointRate;
		public int 			gainRecastRate;
		public int 			gainExperienceRate;
		public int 			gainAllParameterRate;
	}
}
