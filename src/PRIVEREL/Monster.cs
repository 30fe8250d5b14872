using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// The monster side of a battle (GameManager.enemy, tag "Enemy"): its throws are shown to the
	/// player as slash marks, and once its HP is gone it counts as defeated after LoseTime seconds
	/// of the ended battle (NextBattle waits for that).
	/// </summary>
	public class Monster : CharacterBase
	{
		public const float LoseTime = 1.0f;

		private float loseAnimationCount = 0;

		protected override void OnThrowWeaponAutoBattle(int weaponType)
		{
			SingletonMonoBehaviour<BattleUi>.Instance.PlayTrail((WeaponType)weaponType);
		}

		protected override void OnDefeated()
		{
			SoundManager.PlaySe(SeId.SE24_DefeatMonster);
			loseAnimationCount = 0;
		}

		protected override void OnUpdateFrameEndedBattle(float delta)
		{
			if (this.param.hp <= 0f && !this.isDefeated)
			{
				loseAnimationCount += delta;
				// Fades the shadow out with the monster.
				Color color = this.shadow.color;
				color.a = 0.25f * (1.0f - Mathf.Clamp01(loseAnimationCount / LoseTime));
				this.shadow.color = color;
				if (loseAnimationCount >= LoseTime)
				{
					this.isDefeated = true;
				}
			}
		}
	}
}
