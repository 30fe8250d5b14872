/*
 * Footer navigation between the main screens. Each button plays the decide sound effect and then
 * requests a scene change to Home, Quest, Character, Shop or Arena with a black fade.
 */
using CalviVio;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace PRIVEREL
{
	/// <summary>
	/// ホームフッタパネルクラス
	/// </summary>
	public class HomeFooterPanel : SingletonMonoBehaviour<HomeFooterPanel>
	{
		/// <summary>
		/// 初期化
		/// </summary>
		public void Start()
		{
		}

		//------------------------------------------------------------------------------------------
		// メソッド：各ボタンの押下時処理
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// ホーム画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapHomeButton()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			// Every button passes the same three true flags, a null argument and SubSceneId.None,
			// so only the SceneId differs between them. Tapping Home while already on the home
			// scene still issues a change request.
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Home, FadeId.Black, true, true, true, null, SubSceneId.None);
		}

		/// <summary>
		/// クエスト画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapQuestButton()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Quest, FadeId.Black, true, true, true, null, SubSceneId.None);
		}

		/// <summary>
		/// キャラクター画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapCharacterButton()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Character, FadeId.Black, true, true, true, null, SubSceneId.None);
		}

		/// <summary>
		/// ショップ画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapShopButton()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Shop, FadeId.Black, true, true, true, null, SubSceneId.None);
		}

		/// <summary>
		/// アリーナ画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapArenaButton()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Arena, FadeId.Black, true, true, true, null, SubSceneId.None);
		}
	}
}
