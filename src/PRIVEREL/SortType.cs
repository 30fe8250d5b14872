namespace PRIVEREL
{
	/// <summary>
	/// ソートタイプ.
	/// </summary>
	public enum SortType
	{
		/// <summary>
		/// None is 0; MAX is the count.
		/// </summary>
		None = 0,

		/// <summary>
		/// Sort by rarity, high first.
		/// </summary>
		RarityHi,	//!<レアリティ高い順（レアリティ）.

		RarityLow,	//!<レアリティ低い順（逆レアリティ）.

		Kind,		//!<アイテム種別（属性）.

		Key,		//!<キーアイテム（キーアイテム）.

		PriceLow,	//!<価格の安い順.

		PriceHi,	//!<価格の高い順.

		GetTime,	//!<取得日時（時系列）.

		Level,	//!<レベル（レベル）.

		MAX
	}
}
