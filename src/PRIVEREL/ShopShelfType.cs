using SRF;
using PRIVEREL;

namespace PRIVEREL
{
	/// <summary>
	/// ショップ棚.
	/// </summary>
	public enum ShopShelfType
	{
		/// <summary>
		/// MAX is the shelf count, usable as an array size.
		/// </summary>
		None,	//!<なし.

		Weapon,	//!<武器.

		ArmorAccessory,	//!<防具・アクセサリー.

		Item,	//!<消費アイテム.

		Blacksmith,	//!<ブラックスミス.

		Pawn,	//!<質屋.

		Barter, //!<交換屋.

		Pet, 	//!<ペット.

		/// <summary>
		/// Evolve material choice.
		/// </summary>
		EvloveSourceSelect, //!<進化素材.

		MAX		//!<最大数.
	}
}
