using UnityEngine;

namespace PRIVEREL
{
	#region ArenaData

	/// <summary>
	/// アリーナデータ構造体.
	/// </summary>
	public struct ArenaData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int			ArenaRankID;		//!<ランクID
		/// <summary>
		/// Display label for the rank, while ArenaRankID is its number.
		/// </summary>
		public string		ArenaRank;			//!<ランク
		public int			ArenaID;			//!<アリーナID
		/// <summary>
		/// 0 means MonsterID fixes the monster, 1 means it is picked at random.
		/// </summary>
		public int			MonsterType;		//!<モンスタータイプ	0	固定	1	ランダム
		public int			MonsterID;			//!<モンスターID
		/// <summary>
		/// For Level and the stats below, 0 means a random value instead of a fixed one.
		/// </summary>
		public int			Level;				//!<Lv		0	ランダム
		public int			HitPoint;			//!<HP		0	ランダム
		public int			BattlePoint;		//!<BP		0	ランダム
		public int			Strength;			//!<STR		0	ランダム
		public int			Defence;			//!<DEF		0	ランダム
		public int			Agility;			//!<AGI		0	ランダム
		/// <summary>
		/// Tolerances are kept as a string and must be parsed by the reader.
		/// </summary>
		public string		Tolerance;			//!<耐性
		/// <summary>
		/// A weapon id of 0 picks a random weapon for that slot.
		/// </summary>
		public int			WeaponId01;			//!<武器01ID	0	ランダム
		/// <summary>
		/// Level applied to the weapon in slot 01.
		/// </summary>
		public int			WeaponLevel01;		//!<武器01レベル
		public int			WeaponId02;			//!<武器02ID	0	ランダム
		public int			WeaponLevel02;		//!<武器02レベル
		public int			WeaponId03;			//!<武器03ID	0	ランダム
		public int			WeaponLevel03;		//!<武器03レベル
		public int			WeaponId04;			//!<武器04ID	0	ランダム
		public int			WeaponLevel04;		//!<武器04レベル
		public int			WeaponId05;			//!<武器05ID	0	ランダム
		public int			WeaponLevel05;		//!<武器05レベル
		/// <summary>
		/// 0 random, 1 equipment, 2 consumable, 3 item.
		/// </summary>
		public int			ItemType;			//!<装備品/消費アイテム	0	ランダム	１	装備品	２	消費アイテム	３	アイテム
		public string		ItemTypeName;		//!<装備品/消費アイテム名
		/// <summary>
		/// Reward item for winning, read according to ItemType.
		/// </summary>
		public int			ItemID;				//!<報酬
		/// <summary>
		/// Selects the AI behavior of the opponent.
		/// </summary>
		public int			aiType;				//!<AI
	}

	#endregion
}
