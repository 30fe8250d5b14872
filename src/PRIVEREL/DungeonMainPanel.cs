/*
 * Shows the dungeon HUD: reward counters taken from DungeonLog, current and maximum HP from
 * DungeonPlayerStatus, level, job name and progress toward the next player level. Start fills
 * everything once. The two counter setters can be called later as rewards are picked up, and the
 * menu button forwards to whatever handler was assigned through onTapMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace PRIVEREL
{
    /// <summary>
    /// ダンジョンメインパネル
    /// </summary>
    public class DungeonMainPanel : CalviVio.SingletonMonoBehaviour<DungeonMainPanel>
    {
        [SerializeField] Text _textRewardTresureCounter;
        [SerializeField] Text _textRewardCoinCounter;

        [SerializeField] private Text LvText;			// Lv
        [SerializeField] private Text NameText;		// 冒険家名前
        [SerializeField] private Text HpText;			// HP
        [SerializeField] private Text ExpText;			// exp
        [SerializeField] private RectMaskGauge HpGaumge;	// HPゲージ
        [SerializeField] private Image _experienceGaugeImage;
        /// <summary>
        /// Starts as an empty delegate so OnTapMenu never invokes null before a handler is
        /// assigned.
        /// </summary>
        System.Action _onTapMenu = () => { };
        public System.Action onTapMenu { set { _onTapMenu = value; } }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Start()
        {
            GameData gameData = GameDataManager.Instance.GameData;

            // プレイヤー情報
            PlayerLevelData playerLevel = GameDataPlayer.GetPlayerLevelData();		// プレイヤーレベル表示
            float totalEx = gameData.experience;
            // Experience is cumulative, so progress within the level is the total minus the
            // level's start: a total of 150, a level start of 100 and a need of 80 give exp 50, 30
            // to next and a gauge at 0.625.
            float exp = totalEx - playerLevel.experience;
            float maxExp = playerLevel.needExperience;

            // 獲得した報酬の数を表示
            int tresures = DungeonLog.Instance.GetRewardTresureCount();
            int coins = DungeonLog.Instance.GetRewardCoinCount();
            SetTextRewardTresureCounter(tresures);
            SetTextRewardCoinCounter(coins);

            // 現在の戦闘結果からプレイヤー情報を表示
            HpGaumge.UpdateGaugeImmediate((int)DungeonPlayerStatus.Instance.currentHp, (int)DungeonPlayerStatus.Instance.maxHp);
            // HP values are cast to int for both the gauge and the text, dropping any fraction.
            HpText.text = (int)DungeonPlayerStatus.Instance.currentHp + " / " + (int)DungeonPlayerStatus.Instance.maxHp;

            // A level that needs no experience shows a full gauge and no text.
            if (maxExp == 0)
            {
                _experienceGaugeImage.fillAmount = 1.0f;
                ExpText.text = string.Empty;
            }
            else
            {
                int nextExp = (int)(maxExp - exp);
                float remainigProportion = maxExp > 0 ? exp / maxExp : 1.0f;
                ExpText.text = MasterDataText.Instance.GetLocalizedText(TextId.PlayerNextExperience, (LanguageColumnId)CalviVio.Singleton<LanguageManager>.Instance.Current, nextExp);
                _experienceGaugeImage.fillAmount = remainigProportion;
            }
            LvText.text = "LV" + playerLevel.level;

            NameText.text = GameDataJob.GetCurrentJobName();		// 現在のジョブ名
        }

        //! 報酬をいくつ拾ったかを設定する
        public void SetTextRewardTresureCounter(int count)
        {
            _textRewardTresureCounter.text = string.Format("{0}", count);
        }
        public void SetTextRewardCoinCounter(int count)
        {
            _textRewardCoinCounter.text = string.Format("{0}", count);
        }

        /// <summary>
        /// メニューボタンが押された時
        /// </summary>
        public void OnTapMenu()
        {
            _onTapMenu();
        }
    }
}
