using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// 武器データ構造体.
	/// </summary>
	public struct WeaponData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int			index;					//!<武器はデータ構造体のインデックス.
		/// <summary>
		/// Index into the text records for the weapon name.
		/// </summary>
		public int			nameTextIndex;			//!<武器の名前のテキストデータインデックス.
		/// <summary>
		/// Attack type stored as an int, likely matching WeaponType.
		/// </summary>
		public int			type;					//!<武器の攻撃タイプ.
		public int			rarity;					//!<武器の希少性.
		public int			price;					//!<武器の売却額.
		public int			shopArea;				//!<武器売っているエリア.
		/// <summary>
		/// Chooses the weapon sprite.
		/// </summary>
		public int			spriteId;				//!<武器の種別.
	}

	/// <summary>
	/// 武器パラメータ.
	/// </summary>
	public struct WeaponParameter
	{
		/// <summary>
		/// Durability is the number of uses before the weapon is spent.
		/// </summary>
		public int		attack;		//!<攻撃力.
		public int		durability;	//!<寿命.
		/// <summary>
		/// BP spent per throw.
		/// </summary>
		public int		consumeBp;	//!<消費BP.
		/// <summary>
		/// Time to prepare a throw.
		/// </summary>
		public int		prepare;	//!<投擲準備時間.
		public int		type;		//!<武器種別.
		/// <summary>
		/// Selects the flight path pattern.
		/// </summary>
		public int		trail;		//!<軌跡パターン.
	}

	/// <summary>
	/// 武器種別.
	/// </summary>
	public enum WeaponType
	{
		/// <summary>
		/// Explicit values keep the stored type ints fixed.
		/// </summary>
		Knife = 0,	//!<ナイフ.
		Sword = 1,	//!<ソード.
		Axe = 2,	//!<アックス.
		Special = 3	//!<必殺技.
	}
}
