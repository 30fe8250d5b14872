/*
 * The player character links CharacterBase battle events to BattleUi for weapon recast gauges and
 * skill names. It plays Spine win and lose animations. After a lost battle, it waits until the
 * lose animation has played before marking itself defeated.
 */
using CalviVio;
using Spine;
using UnityEngine;

namespace PRIVEREL
{
	public class Player : CharacterBase
	{
		public static readonly string WinAnimationName = "win";
		public static readonly string LoseAnimationName = "lose";

		private TrackEntry trackLose;
		private float loseAnimationCount = 0;

		protected override void OnUpdateRecast( int index )
		{
			// Fill ratio for the gauge; 1.5 seconds counted out of a 3-second recast gives 0.5.
			float ratio = this.recastCount[index] / this.recastTime[index];
			SingletonMonoBehaviour<BattleUi>.Instance.UpdateRecastGauge( index, ratio );
		}
		
		protected override void OnRecastStart( int index )
		{
			SingletonMonoBehaviour<BattleUi>.Instance.StartWeaponRecast( index );
		}
		
		protected override void OnRecastEnd( int index )
		{
			SingletonMonoBehaviour<BattleUi>.Instance.EndWeaponRecast( index );
		}

		protected override void OnDefeatTarget()
		{
			this.spineAnimation.state.SetAnimation( 0, WinAnimationName, true );
		}

		protected override void OnDefeated()
		{
			trackLose = this.spineAnimation.state.SetAnimation( 0, LoseAnimationName, false );
		}

		protected override void OnUpdateFrameEndedBattle( float delta )
		{
			if ( this.param.hp <= 0f )
			{ 
				loseAnimationCount += delta;
				// trackLose is set in OnDefeated, and time summed from this method's deltas is
				// compared with the clip's end time, so isDefeated turns true only after the lose
				// animation has played through.
				if ( loseAnimationCount >= trackLose.endTime )
				{
					this.isDefeated = true;
				}
			}
		}

		protected override void OnInvokedSkill( int skillId )
		{
			SingletonMonoBehaviour<BattleUi>.Instance.DisplaySkillName( skillId );
		}
	}
}
