namespace PRIVEREL
{
	/// <summary>
	/// クエストクリア条件.
	/// </summary>
	public enum QuestStatus
	{
		/// <summary>
		/// A status, not a condition: quests move from Hide to New, Played and Cleared.
		/// </summary>
		Hide,	///!<クエスト表示しない.
		New,	///!<未プレイ.
		Played,	///!<プレイ済み.
		Cleared	///!<クリア済み.
	}
}
