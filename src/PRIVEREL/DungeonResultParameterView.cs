/*
 * Shows the four result counters: player experience, job experience, coins and medals. Setup gives
 * each ParameterAnimation its start and end values, makes every value change play a sound effect,
 * and records the player and job levels at the start totals. Every frame, Update reads the
 * animations' current values and turns the experience totals into a level, the remaining
 * experience and a gauge fill. It plays a level-up sound and animation whenever a derived level
 * rises above the recorded one.
 */
using CalviVio;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace PRIVEREL
{
	/// <summary>
	/// ダンジョン結果のパラメーターView
	/// </summary>
	public class DungeonResultParameterView : MonoBehaviour
	{
		[SerializeField]
		private ParameterAnimation _playerExperienceAnimation = null;

		[SerializeField]
		private ParameterAnimation _jobExperienceAnimation = null;

		[SerializeField]
		private ParameterAnimation _coinCounterAnimation = null;

		[SerializeField]
		private ParameterAnimation _medalCounterAnimation = null;

		[SerializeField]
		private Animator _playerExpLevelUpAnimator;

		[SerializeField]
		private Animator _jobLevelLevelUpAnimator;

		[SerializeField]
		private Text _playerLevelText;

		[SerializeField]
		private Text _playerExperienceText;

		[SerializeField]
		private Text _jobSkillLevelText;

		[SerializeField]
		private Text _jobExperienceText;

		[SerializeField]
		private Text _coinCounterText;

		[SerializeField]
		private Text _medalCounterText;

		[SerializeField]
		private Image _playerLevelGauge;

		[SerializeField]
		private Image _jobSkillLevelGauge;

		/// <summary>
		/// OK押下時のコールバック
		/// </summary>
		private Action _onTapOK = (() => {});
		public Action onTapOK { set { _onTapOK = value;}}

		/// <summary>
		/// 現在のプレイヤーレベル
		/// </summary>
		private int _currentPlayerLevel = 1000;

		/// <summary>
		/// 現在の職業レベル
		/// </summary>
		private int _currentJobLevel = 1000;

		public void Awake()
		{
			PlayerLevelData currentPlayerLevelData = GameDataPlayer.GetPlayerLevelData();
		}

		/// <summary>
		/// Until Setup runs, the recorded levels are 1000, so the level-up check in Update cannot
		/// fire unless a level exceeds 1000.
		/// </summary>
		public void Setup(int totalPlayerExperienceFrom, int totalPlayerExperienceTo, int totalJobExperienceFrom, int totalJobExperienceTo, int coinCountFrom, int coinCountTo, int medalCountFrom, int medalCountTo)
		{
			// パラメーターセット。
			_playerExperienceAnimation.Setup(totalPlayerExperienceFrom, totalPlayerExperienceTo);
			_jobExperienceAnimation.Setup(totalJobExperienceFrom, totalJobExperienceTo);
			_coinCounterAnimation.Setup(coinCountFrom, coinCountTo);
			_medalCounterAnimation.Setup(medalCountFrom, medalCountTo);

			// 変化した時のコールバックセット
			_playerExperienceAnimation.onValueChange = OnValueChange;
			_jobExperienceAnimation.onValueChange = OnValueChange;
			_coinCounterAnimation.onValueChange = OnValueChange;
			_medalCounterAnimation.onValueChange = OnValueChange;

			// レベルアップ判定用にプレイヤーレベルと職業レベルを取っておく。
			PlayerLevelData playerLevelData = GameDataPlayer.GetPlayerLevelDataFromTotalExperience(totalPlayerExperienceFrom);
			// The levels at the start totals become the baseline, so only levels gained while the
			// numbers count up trigger the level-up effect.
			_currentPlayerLevel = playerLevelData.level;
			_currentJobLevel = GameDataJob.GetJobSkillLevelFromJobExperience(totalJobExperienceFrom);
		}

		/// <summary>
		/// All four animations share this handler, so a change in any counter plays the same sound
		/// effect.
		/// </summary>
		private void OnValueChange()
		{
			// 変動値の効果音を再生する
			SoundManager.PlaySe(SeId.SE05_AddValue);
		}

		public void Update()
		{
			UpdatePlayerExperienceParameter();
			UpdateJobExperienceParameter();
			UpdateMoneyParameter();
		}

		public void UpdatePlayerExperienceParameter()
		{
			// The animated value is a float. It is truncated to int for the level lookup, but the
			// float itself is used for the remaining-experience arithmetic.
			float totalExperience = _playerExperienceAnimation.value;

			PlayerLevelData playerLevelData = GameDataPlayer.GetPlayerLevelDataFromTotalExperience((int)totalExperience);
			int remainExp_max  = 0;
			float remainExp = 0f;
			float fillAmount = 1f;

			// A needExperience of zero means there is no next level. The gauge shows full and the
			// remaining value 0, which also avoids dividing by zero.
			if(playerLevelData.needExperience == 0){
				remainExp_max = 0;
				remainExp = 0f;
				fillAmount = 1f;
			}
			else{
				// Example: experience 100, needExperience 50 and a total of 120 give remainExp_max
				// 150, remainExp 30 and fillAmount 1 - 30/50 = 0.4. Clamp01 keeps the fill between
				// 0 and 1.
				remainExp_max = (playerLevelData.experience + playerLevelData.needExperience);
				remainExp = (remainExp_max - totalExperience);
				fillAmount = Mathf.Clamp01(1f - (remainExp / playerLevelData.needExperience));
			}

			_playerLevelText.text = string.Format("Lv.{0}", playerLevelData.level);

			// The player's remaining experience is truncated by the int cast, while the job text
			// below rounds it up.
			_playerExperienceText.text = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)4030, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, (int)remainExp);

			_playerLevelGauge.fillAmount = fillAmount;

			// レベルアップした際のエフェクト
			if(_currentPlayerLevel < playerLevelData.level){
				// Storing the new level stops the effect from repeating every frame. A jump of
				// several levels within one frame plays it only once.
				SoundManager.PlaySe(SeId.SE11_LevelUp);
				_playerExpLevelUpAnimator.Play("appear");
				_currentPlayerLevel = playerLevelData.level;
			}
		}

		public void UpdateJobExperienceParameter()
		{
			float totalJobExperience = _jobExperienceAnimation.value;

			JobSkillData jobskillData = GameDataJob.GetJobSkillDataFromJobExperience((int)totalJobExperience);
			int remainExp_max  = 0;
			float remainExp = 0f;
			float fillAmount = 1f;
		
			// Uses the same gauge arithmetic as the player experience, with the job skill data for
			// the current job experience.
			if(jobskillData.needExperience == 0){
				remainExp_max = 0;
				remainExp = 0f;
				fillAmount = 1f;
			}
			else{
				remainExp_max = (jobskillData.experience + jobskillData.needExperience);
				remainExp = (remainExp_max - totalJobExperience);
				fillAmount = Mathf.Clamp01(1f - (remainExp / jobskillData.needExperience));

			}
		
			_jobSkillLevelText.text = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)4029, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, jobskillData.level);
			
			// Mathf.Ceil rounds the remaining job experience up, so 0.2 left shows as 1.
			_jobExperienceText.text = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)4030, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, Mathf.Ceil(remainExp));

			_jobSkillLevelGauge.fillAmount = fillAmount;

			// レベルアップした際のエフェクト
			if(_currentJobLevel < jobskillData.level){
				SoundManager.PlaySe(SeId.SE11_LevelUp);
				_jobLevelLevelUpAnimator.Play("appear");
				_currentJobLevel = jobskillData.level;
			}
		}

		public void UpdateMoneyParameter()
		{
			// The #,0 format adds thousands separators and rounds any fractional animated value to
			// a whole number.
			_coinCounterText.text = string.Format("{0:#,0}", _coinCounterAnimation.value);
			_medalCounterText.text = string.Format("{0:#,0}", _medalCounterAnimation.value);
		}
	}
}
