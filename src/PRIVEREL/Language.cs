namespace PRIVEREL
{
	/// <summary>
	/// 言語種別.
	/// </summary>
	public enum Language
	{
		/// <summary>
		/// none is -1 so that jp starts at 0.
		/// </summary>
		none	= -1,	// なし.
		jp		= 0,	// 日本語.
		en,				// 英語.
		/// <summary>
		/// ch_han is Traditional and ch_kan Simplified Chinese, placed before kr, unlike the text
		/// field order in AdventureCommandData.
		/// </summary>
		ch_han,			// 中国語_繁体.
		ch_kan,			// 中国語_簡体.
		kr,				// 韓国語.
	}
}
