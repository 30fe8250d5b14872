using SRF;

namespace PRIVEREL
{
	/// <summary>
	/// サブシーン種別.
	/// </summary>
	public enum SubSceneId
	{
		/// <summary>
		/// None is 0; entries with 06 belong to the added dungeon.
		/// </summary>
		None = 0,	//!<なし.

		DungeonNormal,	//!<通常ダンジョン.
		Dungeon06,		//!<0.6リリースに伴う追加ダンジョン.

		/// <summary>
		/// Battle sub scenes follow the dungeon sub scenes.
		/// </summary>
		BattleNormal,	//!<通常ダンジョンバトル.
		BattleBoss,		//!<通常ダンジョンボスバトル.

		BattleNormal06,	//!<0.6リリースに伴う追加ダンジョンバトル.
		BattleBoss06,	//!<0.6リリースに伴う追加ダンジョンボスバトル.
		BattleBossFinal,//!<最終ボスバトル.

		/// <summary>
		/// Arena battle.
		/// </summary>
		BattleArena,	//!<アリーナダンジョンバトル.

		/// <summary>
		/// Adventure book parts.
		/// </summary>
		AdventureOpening,	//!<冒険の書・オープニング.
		AdventureNormal,	//!<冒険の書・一般.
		AdventureEnding,	//!<冒険の書・エンディング.
	}
}
