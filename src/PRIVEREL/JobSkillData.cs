using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// ジョブスキル構造体.
	/// </summary>
	public struct JobSkillData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int							jobId;							//!<ジョブID.
		/// <summary>
		/// One row per job and skill level.
		/// </summary>
		public int							level;							//!<スキルレベル.
		public int							SkillNameIndex;					//!<スキル名テキストインデックス.
		public string						skillName;						//!<スキル名.
		/// <summary>
		/// experience is the job experience held at this row; needExperience is the amount needed
		/// for the next level.
		/// </summary>
		public int							experience;						//!<ジョブ経験値.
		public int							needExperience;					//!<レベルアップに必要なジョブ経験値.
		/// <summary>
		/// Fee for learning the skill.
		/// </summary>
		public int							teachSkill;						//!<スキル教授料金.
		/// <summary>
		/// The bonus fields from here on match JobParameterSkillUp and must be changed together
		/// with it.
		/// </summary>
		public float						allParameterUp;					//!<全ステータス.
		public float						hitpointUp;						//!<HP.
		public float						battlepointUp;					//!<BP.
		public float						strengthUp;						//!<STR.
		public float						defenceUp;						//!<DEF.
		public float						agilityUp;						//!<AGI.
		public float						coinUp;							//!<コイン.
		public float						experienceUp;					//!<経験値.
		/// <summary>
		/// Healing given before each battle.
		/// </summary>
		public float						healHitpoinPerBattle;			//!<戦闘前 HP回復.
		public float						healBattlepointPerBattle;		//!<戦闘前 BP回復.
		public float						knifeDamageUp;					//!<ナイフ装備中ダメージアップ.
		public float						swordDamageUp;					//!<ソード装備中ダメージアップ.
		public float						axeDamageUp;						//!<アックス装備中ダメージアップ.
		/// <summary>
		/// Raises the weapon skill trigger rate.
		/// </summary>
		public float						weaponSkillUp;					//!<武器スキル発動率アップ.
		public float						petDamageUp;						//!<ペットダメージアップ.
		public float						petSkillUp;						//!<ペットスキル発動率アップ.
		public float						tresureChanceUp;					//!<宝箱獲得率アップ.
	}
}
