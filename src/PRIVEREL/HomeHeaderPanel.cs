/*
 * Keeps the home header in step with the game data by redrawing it every frame. It shows action
 * points with the time until the next point, money, player level and the experience gauge. The
 * setters read the game data and player level data themselves, so no shown value is cached between
 * frames.
 */
using CalviVio;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// ホームヘッダパネルクラス
	/// </summary>
	public class HomeHeaderPanel : SingletonMonoBehaviour<HomeHeaderPanel>
	{
		/// <summary>
		/// 所持金表示テキスト
		/// </summary>
		[SerializeField]
		private Text _moneyText;

		/// <summary>
		/// 次のレベルアップまでの経験値表示テキスト
		/// </summary>
		[SerializeField]
		private Text _remainExperienceText;

		/// <summary>
		/// プレイヤーレベル表示テキスト
		/// </summary>
		[SerializeField]
		private Text _levelText;

		/// <summary>
		/// アクションポイント表示テキスト
		/// </summary>
		[SerializeField]
		private Text _actionPointText;

		/// <summary>
		/// アクションポイント増加までの時間表示テキスト
		/// </summary>
		[SerializeField]
		private Text _actionPointRemainTimeText;

		/// <summary>
		/// 経験値ゲージ画像
		/// </summary>
		[SerializeField]
		private Image _experienceGaugeImage;

		/// <summary>
		/// アクションポイントゲージ画像
		/// </summary>
		[SerializeField]
		private Image _actionPointGaugeImage;

		/// <summary>
		/// 初期化
		/// </summary>
		public void Start()
		{
		}

		/// <summary>
		/// 更新
		/// </summary>
		private void Update()
		{
			//ゲームデータを取得し、一時変数におとす
			GameData gameData = Singleton<GameDataManager>.Instance.GameData;
			// Fetched here only for the level. SetActionPoint and SetExperience fetch the level
			// data again.
			PlayerLevelData playerLevelData = GameDataPlayer.GetPlayerLevelData();
			//アクションポイント設定
			SetActionPoint();

			//所持金設定
			int money = gameData.money;
			SetMoney(money);

			//プレイヤーレベル設定
			SetLevel(playerLevelData.level);
			//経験値設定
			SetExperience();
		}

		private void SetExperience()
		{
			GameData gameData = Singleton<GameDataManager>.Instance.GameData;
			PlayerLevelData playerLevelData = GameDataPlayer.GetPlayerLevelData();

			float currentExperience = gameData.experience;
			// Subtracting the level's experience gives progress within the level. Example: a total
			// of 250, level experience 200 and needExperience 100 give 50, so 50 remain and the
			// gauge is half full.
			float experience = (currentExperience - playerLevelData.experience);

			//次の経験値が０の時は経験値ゲージを満タンにし、
			//経験値増加までの経験値数テキストを""で表示
			float needExperience = playerLevelData.needExperience;

			if(needExperience == 0)
			{
				_experienceGaugeImage.fillAmount = 1.0f;
				_remainExperienceText.text = string.Empty;
			} else {
				float remainExperience = (needExperience - experience);
				float fillAmount = (0 < needExperience) ? (experience / needExperience) : 1.0f;
				_remainExperienceText.text = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)107, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, (int)remainExperience);
				_experienceGaugeImage.fillAmount = fillAmount;

			}
		}


		private void SetActionPoint()
		{
			GameData gameData = Singleton<GameDataManager>.Instance.GameData;
			PlayerLevelData playerLevelData = GameDataPlayer.GetPlayerLevelData();
			int actionPoint = GameDataPlayer.GetActionPoint();
			int maxActionPoint = playerLevelData.actionPoint;

			string actionPointText = string.Format("{0}/{1}", actionPoint, maxActionPoint);
			// Clamp01 keeps the gauge at full when the points are above the maximum.
			float actionPointGaugeFillAmount = Mathf.Clamp01((float)actionPoint / (float)maxActionPoint);

			if(actionPoint < maxActionPoint)
			{
				TimeSpan ts =  GameDataPlayer.GetRemainActionPointTime();

				// Shows the span's Minutes and Seconds components as two digits each; for example,
				// 3 minutes 7 seconds shows as 03:07.
				_actionPointRemainTimeText.text = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
			}
			else
			{
				// At or above the maximum, no countdown is shown.
				_actionPointRemainTimeText.text = string.Empty;
			}

			_actionPointText.text = actionPointText;
			_actionPointGaugeImage.fillAmount = actionPointGaugeFillAmount;
		}

		private void SetLevel(int level)
		{
			string playerLevelText = string.Format("{0}", level);

			_levelText.text = playerLevelText;

		}

		private void SetMoney(int money)
		{
			// The #,0 format adds culture-specific thousands separators; for example, 1234567
			// shows as 1,234,567 in en-US.
			string moneyText = string.Format("{0:#,0}", money);

			_moneyText.text = moneyText;

		}

		//------------------------------------------------------------------------------------------
		// メソッド：各ボタンの押下時処理
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// メニュー画面へ遷移するボタンが押された時のイベント。
		/// </summary>
		public void OnTapMenuButton()
		{
			// Unlike the footer buttons, this plays no sound effect before requesting the Menu
			// scene.
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Menu, FadeId.Black, true, true, true, null, SubSceneId.None);
		}
	}
}
