using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// スキルデータ構造体.
	/// </summary>
	public struct SkillData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int			index;					//!<スキルのデータ構造体のインデックス.
		/// <summary>
		/// Index into the text records for the skill name.
		/// </summary>
		public int			nameTextIndex;			//!<スキル名テキストデータインデックス.
		/// <summary>
		/// Attack rate raise and trigger chance are floats.
		/// </summary>
		public float		atkUp;					//!<攻撃アップ率.
		/// <summary>
		/// Type is stored as an int, likely matching SkillType.
		/// </summary>
		public int			type;					//!<タイプ.
		public float		prob;					//!<発生率.
		public int			descTextIndex;			//!<説明.
	}


	/// <summary>
	/// スキルタイプ.
	/// </summary>
	public enum SkillType
	{
		/// <summary>
		/// Order fixes the values, so ids held as int change if members move.
		/// </summary>
		DoubleThrow,	//!<ダブルスロー	（二刀投擲）	二個同時に投げる
		TripleThrow,	//!<トリプルスロー	（三刀投擲）	三個同時に投げる
		Durability99,	//!<ライフ99（寿命99）	武器の寿命が切れないスキル

		/// <summary>
		/// Trail skills change the weapon's flight path.
		/// </summary>
		TwoTrailsTypeA,	//!<リジェネト
		TwoTrailsTypeB,	//!<ドレントリ
		ThreeTrails,	//!<トレントトレイル（三軸飛行）	軌道パターン増やすスキル
		OneTrailTypeA,
		OneTrailTypeB,
		OneTrailTypeC,	//!<はんたーひよずめ 
		OneTrailTypeD,	//!<ぴんぽんぴょんと 

		/// <summary>
		/// Poison to Death match BadStatus in name but not in value.
		/// </summary>
		Poison,			//!<トキシックポイズン（猛毒）	毒の状態異常をつけるスキル
		SealSkill,		//!<モジョジョジョ（封印）		封印の状態異常をつけるスキル
		Paralysis,		//!<ビリビリバビたんは（電撃奇襲）	麻痺の状態異常をつけるスキル
		Death,			//!<あばばぁ（爆裂死攻撃）	死亡の状態異常をつけるスキル
		BpZero,			//!<BP 0スキル	BPゼロにする

		/// <summary>
		/// Breaks the target's equipment.
		/// </summary>
		ArmorBreak,		//!<ビビビーム	装備を破壊するスキル
		Absorb,			//!<オーバードレイン	武器の寿命がなくなるとステータスが上昇するスキル
		/// <summary>
		/// Nothing is the last member.
		/// </summary>
		Nothing,
	}
}
