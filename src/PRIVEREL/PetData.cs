/*
 * A plain record for one pet: text indices for its name, description and skill description, its
 * role, attack interval, skill chance and skill amount, its sale price, and the area and arena
 * conditions under which a shop offers it.
 */
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// ペットデータ構造体.
	/// </summary>
	public struct PetData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int						index;					//!<ペットのデータ構造体のインデックス.
		public int						nameTextIndex;			//!<ペット名テキストデータインデックス.
		public int						descriptionTextIndex;	//!<ペット説明テキストデータインデックス.
		public int						skillDescriptionTextIndex;	//!<ペットスキル説明テキストデータインデックス.
		public int						type;					//!<ペットの戦闘役割.
		public float						interval;				//!<ペットの攻撃発動間隔.
		/// <summary>
		/// Stored as an int, unlike the float prob in SkillData.
		/// </summary>
		public int						skillProb;				//!<ペットのスキル発動率.
		public float						skillValue;				//!<ペットのスキル効果量.
		public int						price;					//!<ペットの売却額.
		public int						shopArea;				//!<ペット売っているエリア.
		public int						shopArenaRank;			//!<ペット売るためのアリーナランク.
		public int						shopArena;				//!<ペット売るためアリーナ数.
	}
}
