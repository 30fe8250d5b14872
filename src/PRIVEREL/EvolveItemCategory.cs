namespace PRIVEREL
{
	/// <summary>
	/// 進化素材カテゴリー.
	/// </summary>
	public enum EvolveItemCategory
	{
		/// <summary>
		/// None is 0 for items that are not evolve material.
		/// </summary>
		None = 0,

		// ナイフ系.
		Knife,

		// ソード系.
		Sword,

		// アックス系.
		Axe,

		// 防具系.
		Armor,
	}
}
