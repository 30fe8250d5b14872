using CalviVio;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// ダンジョン結果チャンスパネルクラス
	/// </summary>
	public class DungeonResultChancePanel : SingletonMonoBehaviour<DungeonResultChancePanel>
	{
		/// <summary>
		/// 報酬コイン数表示テキスト
		/// </summary>
		[SerializeField]
		private Text _coinCountText;

		/// <summary>
		/// 広告ボタンリスト
		/// </summary>
		[SerializeField]
		private List<Button> _adButtons = new List<Button>() {};

		/// <summary>
		/// 報酬コイン数
		/// </summary>
		private int _rewardCoinCount;

		/// <summary>
		/// スキップボタンを押された時のコールバック
		/// </summary>
		private Action _onTapSkip = (() => {});
		/// <summary>
		/// Write-only setter. Both callbacks default to no-op lambdas, so tapping before assignment
		/// does nothing instead of throwing.
		/// </summary>
		public Action onTapSkip { set { _onTapSkip = value;}}

		/// <summary>
		/// 広告ボタンを押された時のコールバック
		/// </summary>
		private Action _onTapAdvertiseButton = (() => {});
		public Action onTapAdvertiseButton { set { _onTapAdvertiseButton = value;}}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Start()
		{
		}

		//------------------------------------------------------------------------------------------
		// メソッド
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// セットアップを行う
		/// </summary>
		/// <param name="rewardCoin">報酬コイン</param>
		public void Setup(int rewardCoin)
		{
			SetRewardCoin(rewardCoin);
		}

		/// <summary>
		/// 報酬コイン数をセットする。
		/// </summary>
		/// <param name="value">報酬コイン数</param>
		public void SetRewardCoin(int value)
		{
			_rewardCoinCount = value;
			// The "#,0" format adds group separators and shows zero as "0", with a G suffix; for
			// example, 12500 becomes "12,500G".
			_coinCountText.text = string.Format("{0:#,0}G", _rewardCoinCount);
		}

		/// <summary>
		/// 報酬獲得可の広告ボタンのインタラクトを更新する。
		/// </summary>
		/// <param name="interactable"></param>
		public void SetActiveAdvertiseButtons(bool interactable)
		{
			// Applies to every listed ad button at once; an empty list is a no-op.
			_adButtons.ForEach(x => x.interactable = interactable);
		}

		//------------------------------------------------------------------------------------------
		// メソッド：各ボタンの押下時処理
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// 広告ボタンが押された時のイベント。
		/// </summary>
		public void OnTapAdvertiseButton()
		{
			// Only forwards to the callback; the panel keeps no state about whether the reward was
			// granted.
			_onTapAdvertiseButton();
		}

		/// <summary>
		/// スキップボタンが押された時のイベント。
		/// </summary>
		public void OnTapSkip()
		{
			_onTapSkip();
		}
	}
}
