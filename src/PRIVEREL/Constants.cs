using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// 定数定義クラス.
	/// </summary>
	static class Constants
	{
		///< Google Play URL.
		public const string GooglePlayURL	= "https://play.google.com/store/apps/details?id=APP_PACKAGE_ID";
		///< App Store URL.
		public const string AppStoreURL	= "itms-apps://itunes.apple.com/app/idAPP_STORE_ID?mt=8";
		///< お問い合わせ URL.
		public const string ContactURL		= "mailto:info@contact.example";

		///< インタースティシャルの表示頻度.
		public const int InterstitialAdvertiseFrequency = 13;

		///< 動画報酬取得可能時間.
		public const int MovieRewardIntervalSeconds = 10800;

		///< 最大値.
		public const int numMAX = 999999999;
	}
}
