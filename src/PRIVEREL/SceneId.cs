using SRF;

namespace PRIVEREL
{
	/// <summary>
	/// シーン種別.
	/// </summary>
	public enum SceneId
	{
		/// <summary>
		/// Order gives the scene numbers; adding a scene in the middle shifts later values.
		/// </summary>
		AppBoot,	///!<アプリ起動.
		Logo,	///!<ロゴ画面.
		Title,	///!<タイトル画面.
		Home,	///!<ホーム画面.
		Quest,	///!<クエスト画面.
		Dungeon,	///!<ダンジョンシーン.
		DungeonResult,	///!<ダンジョンリザルト.
		Battle,	///!<バトル画面.
		Character,	///!<キャラクター画面.
		Shop,	///!<ショップ画面.
		Menu,	///!<メニュー画面.
		Arena,	///!<アリーナ画面.
		Achivement,	///!<実績画面.
		Adventure,	///!<アドベンチャー画面.
		/// <summary>
		/// Resident is the scene that stays loaded.
		/// </summary>
		Resident,	///!<常駐.
	}
}
