using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// ジョブパラメータスキル構造体.
	/// </summary>
	public struct JobParameterSkillUp
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public Job							JobId;							//!<ジョブID
		/// <summary>
		/// The bonus fields match JobSkillData by name and type, so changes must be made in both.
		/// </summary>
		public float						allParameterUp;					//!<全ステータス.
		/// <summary>
		/// Bonuses are floats; whether they are rates or flat values is up to the code that applies
		/// them.
		/// </summary>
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
		/// <summary>
		/// Each weapon bonus applies only while a weapon of that type is equipped.
		/// </summary>
		public float						knifeDamageUp;					//!<ナイフ装備中ダメージアップ.
		public float						swordDamageUp;					//!<ソード装備中ダメージアップ.
		public float						axeDamageUp;						//!<アックス装備中ダメージアップ.
		/// <summary>
		/// Raises the weapon skill trigger rate.
		/// </summary>
		public float						weaponSkillUp;					//!<武器スキル発動率アップ.
		public float						petDamageUp;						//!<ペットダメージアップ.
		public float						petSkillUp;						//!<ペットスキル発動率アップ.
		/// <summary>
		/// Raises the chance of gaining a treasure chest.
		/// </summary>
		public float						tresureChanceUp;				//!<宝箱獲得率アップ.
	}
}
