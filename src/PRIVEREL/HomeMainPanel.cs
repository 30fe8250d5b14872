/*
 * Main panel of the home screen, which only forwards its button taps to callbacks set from outside
 * through write-only properties. Each callback starts as an empty action, so a tap before it is
 * set does nothing. On Start it asks the HomeAdvertise component to show or hide the ad button
 * based on the saved recovery time.
 */
using CalviVio;
using System;
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// ホームメインパネルクラス
	/// </summary>
	public class HomeMainPanel : SingletonMonoBehaviour<HomeMainPanel>
	{
		[SerializeField]
		private	GameObject _questIcon;
		/// <summary>
		/// Gives other code read-only access to the quest icon object.
		/// </summary>
		public GameObject questIcon {get { return _questIcon; }}

		/// <summary>
		/// クエスト画面へ遷移する時のコールバック
		/// </summary>
		private Action _onTapQuestButton = (() => {});
		public Action onTapQuestButton { set { _onTapQuestButton = value;}}

		/// <summary>
		/// キャラクター画面へ遷移する時のコールバック
		/// </summary>
		private Action _onTapCharacterButton = (() => {});
		public Action onTapCharacterButton { set { _onTapCharacterButton = value;}}

		/// <summary>
		/// ショップ画面へ遷移する時のコールバック
		/// </summary>
		private Action _onTapShopButton = (() => {});
		public Action onTapShopButton { set { _onTapShopButton = value;}}

		/// <summary>
		/// アリーナ画面へ遷移する時のコールバック
		/// </summary>
		private Action _onTapArenaButton = (() => {});
		public Action onTapArenaButton { set { _onTapArenaButton = value;}}

		/// <summary>
		/// アチーブメント画面を開くイベントコールバック
		/// </summary>
		private Action _onTapAchievementButton = (() => {});
		public Action onTapAchievementButton { set { _onTapAchievementButton = value;}}
		
		[SerializeField]
		private HomeAdvertise _homeAdvertise;
		[SerializeField]
		public HomeAdvertise homeAdvertise {get { return _homeAdvertise; }}

		/// <summary>
		/// 報酬獲得可の広告ボタンを押された時のコールバック
		/// </summary>
		private Action _onTapAdvertiseButton = (() => {});
		public Action onTapAdvertiseButton { set { _onTapAdvertiseButton = value;}}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Start()
		{
			// The ad button's visibility is checked only here, at Start; this class does not check
			// it again later.
			_homeAdvertise.checkAdvertiseTime();
		}

		//------------------------------------------------------------------------------------------
		// メソッド：各ボタンの押下時処理
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// クエスト画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapQuestButton()
		{
			_onTapQuestButton();
		}

		/// <summary>
		/// キャラクター画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapCharacterButton()
		{
			_onTapCharacterButton();
		}

		/// <summary>
		/// ショップ画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapShopButton()
		{
			_onTapShopButton();
		}

		/// <summary>
		/// アリーナ画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapArenaButton()
		{
			_onTapArenaButton();
		}

		/// <summary>
		/// 広告視聴画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapAdvertiseButton()
		{
			// Only forwards the tap. The handler that was set decides what happens, and this
			// method does not touch _homeAdvertise.
			_onTapAdvertiseButton();
		}

		/// <summary>
		/// アチーブメント画面を開く画面を押された時のイベント。
		/// </summary>
		public void OnTapAchivement()
		{
			_onTapAchievementButton();
		}
	}
}
