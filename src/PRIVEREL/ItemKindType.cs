namespace PRIVEREL
{
	/// <summary>
	/// アイテム種別 アイコン表示用.
	/// </summary>
	public enum ItemKindType
	{
		/// <summary>
		/// None is 0; Knife, Sword and Axe follow WeaponType order shifted by one.
		/// </summary>
		None = 0,
		Knife,	// ナイフ.
		Sword,	// ソード.
		Axe,	// アックス.
		Armor,	// アーマー.
		Accessory,	// アクセサリー.
		Consume,	// 消費アイテム.
	}
}
