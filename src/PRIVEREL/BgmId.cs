using SRF;
using PRIVEREL;

namespace PRIVEREL
{
	/// <summary>
	/// BGM ID.
	/// </summary>
	public enum BgmId
	{
		/// <summary>
		/// None is 0 so an unset value plays no music.
		/// </summary>
		None = 0,	//!<なし.

		Title	,	//!<タイトル画面.
		Home	,	//!<ホーム画面.
		Shop	,	//!<ショップ画面.
		Mission	,	//!<ミッション画面.
		Dungeon	,	//!<ダンジョン.
		/// <summary>
		/// Entries with 06 mark the added area and its own tracks.
		/// </summary>
		Dungeon06,	//!<0.6エリア ダンジョン.
		BattleNormal,//!<バトル.
		BattleBoss,	//!<ボスバトル.
		BattleBoss06,//!<0.6エリア ボスバトル.
		/// <summary>
		/// Final boss music, apart from the normal and area boss tracks.
		/// </summary>
		BattleBossFinal,	//!<最終ボスバトル.
		Arena,		//!<アリーナ.
		ArenaBattle,//!<アリーナバトル.
		ArenaBoss,	//!<アリーナ・ボス戦.
		Ending,		//!<エンディング.
	}
}
