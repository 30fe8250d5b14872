namespace PRIVEREL
{
	/// <summary>
	/// ソートセットタイプ(ショップ用).
	/// </summary>
	public enum sortSetType
	{
		/// <summary>
		/// None is 0; MAX is the count; values do not match SortType.
		/// </summary>
		None = 0,
		Rarity,	//!<レアリティ高い順（レアリティ）.
		Level,	//!<レベル（レベル）.
		GetTime,	//!<取得日時（時系列）.
		Kind,		//!<アイテム種別（属性）.
		PriceHi,	//!<価格の高い順.
		PriceLow,	//!<価格の安い順.
		MAX
	}
}
