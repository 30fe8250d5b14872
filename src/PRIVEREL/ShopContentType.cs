using SRF;
using PRIVEREL;

namespace PRIVEREL
{
	/// <summary>
	/// ショップ・コンテンツ.
	/// </summary>
	public enum ShopContentType
	{
		/// <summary>
		/// None is the zero default.
		/// </summary>
		None,				///!<なし.

		Weapon,				///!<武器.
		Armor,				///!<防具.
		Accessory,			///!<アクセサリー.
		Item,				///!<消費アイテム.

		/// <summary>
		/// The Blacksmith entries are separate modes of the one blacksmith shelf.
		/// </summary>
		BlacksmithWeapon,		///!<ブラックスミス武器強化.
		BlacksmithArmor,		///!<ブラックスミス防具強化.
		BlacksmithEvolve,		///!<ブラックスミス武器防具進化.
		/// <summary>
		/// Choosing the source material for an evolve.
		/// </summary>
		BlacksmithEvolveSource,	///!<ブラックスミス進化ベース素材選択.

		Pawn,				///!<質屋.
		Barter,				///!<交換屋.

		/// <summary>
		/// Pet buying and pet power up.
		/// </summary>
		PetBuy, 			//!< ペットショップ.
		PetPowerUp, 		//!< ペットパワーアップ.
	}
}
