namespace PRIVEREL
{
	/// <summary>
	/// 各言語に対応するカラムのID.
	/// </summary>
	public enum LanguageColumnId
	{
		/// 日本語.
		Japanese = 0,
		/// 英語.
		English,
		/// 繁体中国語.
		ChineseHantai,
		/// 簡体中国語.
		ChineseKantai,
		/// 韓国語.
		Korean,
	}
}
