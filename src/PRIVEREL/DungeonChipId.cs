using SRF;
using PRIVEREL;

namespace PRIVEREL
{
	/// <summary>
	/// ダンジョンチップID.
	/// </summary>
	public enum DungeonChipId
	{
		/// 空.
		None = 0,

		/// 壁.
		ChipWall,
		/// 通路(上).
		ChipU,
		/// 通路(→).
		ChipR,
		/// 通路(下).
		ChipD,
		/// 通路(←).
		ChipL,
		/// 通路(上+下).
		ChipUD,
		/// 通路(←+→).
		ChipRL,
		/// 通路(上+→).
		ChipUR,
		/// 通路(→+下).
		ChipRD,
		/// 通路(下+←).
		ChipDL,
		/// 通路(上+←).
		ChipUL,
		/// 通路(上+→+下).
		ChipURD,
		/// 通路(→+下+←).
		ChipRDL,
		/// 通路(上+下+←).
		ChipUDL,
		/// 通路(上+←+→).
		ChipURL,
		/// 通路(上+→+下+←).
		ChipURDL,

		/// ギミックの先頭.
		GimmickOffset		= 128,
		/// スタート位置.
		GimmickStart		= 129,
		/// ゴール位置.
		GimmickGoal			= 130,
		/// モンスターとのエンカウント位置.
		GimmickMonster		= 131,
		/// ボスモンスターとのエンカウント位置.
		GimmickBoss			= 132,
		/// 宝箱位置(通常).
		GimmickTresureCommon	= 133,
		/// 宝箱位置(武器).
		GimmickTresureWeapon	= 134,
		/// 宝箱位置(防具).
		GimmickTresureArmor		= 135,
		/// 宝箱位置(アクセサリー).
		GimmickTresureAccessory	= 136,
		/// 宝箱位置(コイン).
		GimmickTresureCoin		= 137,
		/// 宝箱位置(アイテム).
		GimmickTresureItem		= 138,
		/// 宝箱位置(メダル).
		GimmickTresureMedal		= 139,

		/// 一時変数の先頭.
		TmpOffset			= 256,
		/// イベント変数の先頭.
		EventValueOffset	= 384,
	}
}
