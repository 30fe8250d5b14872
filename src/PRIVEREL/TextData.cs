using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// テキストデータ構造体.
	/// </summary>
	public struct TextData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int			index;			//!< data structure's index.

		/// <summary>
		/// One text per language, in the same order as LanguageColumnId.
		/// </summary>
		public string		jpn;			//!< テキスト(日本語).
		public string		eng;			//!< テキスト(英語).
		public string		chnHan;			//!< テキスト(繁体中国語).
		public string		chnKan;			//!< テキスト(簡体中国語).
		public string		kor;			//!< テキスト(韓国語).
	}

	/// <summary>
	/// テキストID.
	/// text.csvのIDは上位2桁がカテゴリーを表し、指定したカテゴリー内の順番で連番になるようにしています.
	/// </summary>
	public enum TextId
	{
		/// ない.
		None = 0,
		/// アプリ名.
		ApplicationName = 1,
		
		/// テュートリアルでの行動指示帯（ダンジョン移動）
		TutorialDungeonMoving = 1071,
		/// テュートリアルでの行動指示帯（ダンジョン移動完了）
		TutorialDungeonMovingFinish = 1072,
		
		/// AP不足.
		QuestShortageAP = 2214,
		
		/// ダンジョンやめる確認.
		DungeonRetireConfirm = 3004,
		
		/// ショップ.
		Shop = 6001,
		/// ショップ:武器屋.
		ShopWeaponShop = 6002,
		/// ショップ:防具屋.
		ShopArmorShop = 6003,
		/// ショップ:アイテム屋.
		ShopItemShop = 6004,
		/// ショップ:ブラックスミス.
		ShopBlacksmith = 6005,
		/// ショップ:質屋.
		ShopPawnShop = 6006,
		/// ショップ:交換屋.
		ShopBarterShop = 6007,

		/// ショップ	ショップ購入成功.
		ShopPurchaseSuccess  = 6010,
		/// ショップ	ゴールド不足.
		ShopShortageOfMoney  = 6011,
		/// ショップ	不明なエラー.
		ShopUnknownError  = 6012,
		/// ショップ	所持数最大.
		ShopInventoryLimitOver  = 6013,

		/// ショップ	防具屋	アイテムを購入するか?.
		ShopArmorShopBuyItem  = 6206,
		
		/// ブラックスミスショップ	素材アイテムのレベルがマックス.
		ShopBlackSmithItemLevelMax  = 6453,
		/// ブラックスミスショップ	強化できないアイテムである.
		ShopBlackSmithCannotPowerUpItem  = 6454,
		
		/// ブラックスミスショップ	進化可能なソース素材がない.
		ShopBlacksmithNotExistSourceItem  = 6455,
		
		/// ブラックスミスショップ	このアイテムは進化できません.
		ShopCannotEvolveItem  = 6450,
		
		/// ブラックスミスショップ	進化素材.
		ShopEvolveSourceItemUnavailable  = 6451,
		
		/// 質屋	売却するか？".
		ShopPawnShopSaleItem  = 6435,
		/// 質屋	売却不可.
		ShopPawnShopItemIsEquipment  = 6551,
		
		/// 交換屋	交換.
		ShopBarterShopBarterItem  = 6606,
		
		/// 交換屋	メダル不足.
		ShopShortageOfMedal  = 6608,
		/// 交換屋	メダル.
		ShopBarterShopMedalCount  = 6610,

		/// ペットショップ	ペットを購入するか？.
		ShopPetShopBuyPet = 6716,
		/// ペットショップ	ペットをパワーアップするか？.
		ShopPetShopPowerUpPet = 6717,
		/// ペットショップ	すでに所有している.
		ShopPetShopAlreadyHasPet = 6718,
		/// ペットショップ	レベルがマックスである.
		ShopPetShopLevelMax = 6719,

		/// メニュー画面の仕様で使われているFAQバー.
		MenuFAQBar = 8303,

		/// 本編クリアの時とクエストが20になった時に「好きな時間に遊び :)」を出す.
		ReviewRequestHaveFun = 1010001,
		/// 本編クリアの時とクエストが20になった時に「質問いただきたい.
		ReviewRequestFeedBackRequest = 1010002,
		/// 本編クリアの時とクエストが20になった時に「アクション」を出す.
		ReviewRequestAction = 1010003,

		/// ショップ画面で、武器屋の棚を開いた時のテュートリアル表示文.
		ShopTutorialWeapon = 1020001,
		/// ショップ画面で、防具屋の棚を開いた時のテュートリアル表示文.
		ShopTutorialArmor = 1020002,
		/// ショップ画面で、アイテム屋の棚を開いた時のテュートリアル表示文.
		ShopTutorialConsume = 1020003,
		/// ショップ画面で、ブラックスミスを開いた時のテュートリアル表示文.
		ShopTutorialBlacksmith = 1020004,
		/// ショップ画面で、質屋の棚を開いた時のテュートリアル表示文.
		ShopTutorialPawn = 1020005,
		/// ショップ画面で、交換屋の棚を開いた時のテュートリアル表示文.
		ShopTutorialBarter = 1020006,
		/// ショップ画面で、ペットショップの棚を開いた時のテュートリアル表示文.
		ShopTutorialPetshop = 1020007,
		/// ショップ画面で、ブラックスミスの素材選択の説明表示文.
		ShopTutorialBlacksmithSourceItemSelect = 1020008,
		
		/// ショップ画面で、ショップアイテムの所持数が最大.
		ShopInventoryLimitOverWeapon = 1040003,
		/// <summary>
		/// Inventory limit messages for armor and accessories, and for consumables.
		/// </summary>
		ShopInventoryLimitOverArmorAndAccessory = 1040004,
		ShopInventoryLimitOverConsume = 1040005,

		/// 動画再生完了
		RewardMovieComplete = 100001,
		/// 動画準備中
		RewardMovieUnready = 100002,
		/// 動画終了
		RewardMovieClosed = 100003,
		/// 動画再生失敗
		RewardMovieFailedPlay = 100004,

		/// ダイアログ　マジで広告でいいんですね？
		HomeDialogAdvertiseConfirm = 100101,
		/// ダイアログ　あとどんくらいの時間で動画できるよ
		QuestActionPointConfirm = 100102,
		/// ホーム　準備中だよ
		HomeAdViewCompleted = 100201,
		/// クエスト　動画観れるのをお知らせします
		QuestActionPointRecover = 100202,
		/// ダンジョンリザルト　広告視聴完了通知
		DungeonResultAdViewCompleted = 100203,

		/// ローカル通知 遊んでほしい人の通知
		LocalNotificationTitle = 110001,
		/// ローカル通知 遊んでほしい人の表示文
		LocalNotificationMessage = 110002,
		/// ローカル通知 遊んでほしい人が表示されるときの通知音
		LocalNotificationTickerText = 110003,

		/// チュートリアル(キャラクター)
		ARENA_TUTRIAL1 = 1100001,
		ARENA_TUTRIAL2 = 1100002,
		ARENA_TUTRIAL3 = 1100003,
		ARENA_TUTRIAL4 = 1100004,
		ARENA_TUTRIAL5 = 1100005,
		ARENA_TUTRIAL6 = 1100006,

		/// バトル
		Arena090 = 1100010,
		BtlText006 = 1100011,
		GuideText01 = 1100021,
		GuideText02 = 1100022,
		GuideText03 = 1100023,
		GuideText04 = 1100024,
		GuideText05 = 1100025,
		GuideText06 = 1100026,
		GuideText07 = 1100027,

		/// キャラクター
		CHARAPET_NAME_TEXT = 1100031,
		CHARAPET_LEVEL_TEXT = 1100032,
		CHARAPET_KIND_TEXT = 1100033,
		CHARAPET_ATK_TEXT = 1100034,
		CHARAPET_POWER_TEXT = 1100035,
		CHARA_EQUIP_PET_LEVEL_TEXT = 1100036,
		CHARA_JOB_NAME_LV = 1100037,

		/// 共通
		COM_ITEM_NUM = 1100041,
		CommonNotPlatform = 1100042,

		/// ダンジョン
		DungeonClearConfirm = 1100051,
		DungeonItemGet = 1100052,
		DungeonTresureAlreadyOpened = 1100053,
		DungeonTresureEmpty = 1100054,
		DungeonCoinName = 1100055,
		DungeonMedalName = 1100056,

		/// 職業名(JOB + Job の値)
		JOB = 1100060,

		/// プレイヤー
		PlayerNextExperience = 1100071,
		ReviewRequestYes = 1100072,
		ReviewRequestNo = 1100073,

		/// ショップ
		SHOP_BLACKSMITH_PRICE = 1100081,
		SHOP_BLACKSMITH_LEVEL = 1100082,
		SHOP_BLACKSMITH_STRENGTH_COUNT = 1100083,
		SHOP_BLACKSMITH_DURABILITY_COUNT = 1100084,
		SHOP_BLACKSMITH_BATTLE_POINT_COUNT = 1100085,
		SHOP_BLACKSMITH_MERCHANT_COUNT = 1100086,

		/// 並び替え
		SORTUI_RARITY_BUTTON_TEXT = 1100091,
		SORTUI_KIND_BUTTON_TEXT = 1100092,
		SORTUI_HOTIME_BUTTON_TEXT = 1100093,
		SORTUI_LEVEL_BUTTON_TEXT = 1100094,
		SortRarity = 1100101,
		SortKind = 1100102,
		SortPriceHi = 1100103,
		SortPriceLow = 1100104,
		SortGetTime = 1100105,
		SortLevel = 1100106,

		/// ショップ画面
		UI_EVOLVE_TEXT_001 = 1100111,
		UI_HOME_TABLE_017 = 1100117,
		UI_HOME_TABLE_019 = 1100119,
		UI_HOME_TABLE_020 = 1100120,
		UI_HOME_TABLE_021 = 1100121,
		UI_HOME_TABLE_023 = 1100123,
		UI_MANUAL_004 = 1100134,
		UI_MANUAL_005 = 1100135,
		UI_MANUAL_007 = 1100137,
		UI_MANUAL_011 = 1100141,
		UI_MANUAL_012 = 1100142,

		/// 装備
		WEAPON_LVL = 1100151,
		messageReceivedMedal = 1100161,
	}
}
