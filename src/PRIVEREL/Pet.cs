/*
 * A pet that hovers near a fixed position and, on a fixed timer, either throws a pooled projectile
 * at its target or uses a skill that heals its owner. Init sets stats, owner, target and sprite,
 * and InitDefaultPosition sets the point it bobs around; both should run before the per-frame
 * calls. UpdateFrame drives the action timer and the vertical bob, while UpdateFrameProjectile
 * moves the projectiles this pet has thrown and drops those that finished flying or faded out. The
 * projectile lists are exposed so callers can toggle colliders, fade projectiles or act on the
 * ones just removed.
 */
using UnityEngine;
using System.Collections.Generic;
using CalviVio;
using Spine;

namespace PRIVEREL
{
	public class Pet : MonoBehaviour
	{
		// このタイプのペットはスキルを使用しない
		private const int NoSkillPetType = 2;

		[SerializeField]
		private SpriteRenderer sprite;

		private int type;
		/// <summary>
		/// Seconds between actions; UpdateFrame compares time summed from its deltas against this.
		/// </summary>
		private float interval = 5;
		private int atk = 5;
		/// <summary>
		/// Percent chance from 0 to 100 that an action becomes a skill; Action compares it with a
		/// random value in the same range.
		/// </summary>
		private int skillProb = 30;
		/// <summary>
		/// Percent of the owner's maximum, not a flat amount; 0 or less skips that heal in
		/// HealOwner.
		/// </summary>
		private float healHpProportion;
		private float healBpProportion;
		/// <summary>
		/// Multiplier applied only to skill attacks; a normal Attack passes 1.
		/// </summary>
		private float damageScale = 1;
		private float elapseAction;
		/// <summary>
		/// Length of one full up-and-down bob; a new random length between 3 and 3.5 seconds is
		/// chosen each cycle.
		/// </summary>
		private float floatDuration = 3;
		private float elapseFloat;

		private Vector3 defaultPos;
		private List<PetProjectile> projectiles = new List<PetProjectile>();
		/// <summary>
		/// Reused buffer that UpdateFrameProjectile clears first, so afterwards it holds only the
		/// projectiles dropped on that call.
		/// </summary>
		private List<PetProjectile> deleteProjectiles = new List<PetProjectile>();
		private CharacterBase owner;
		private CharacterBase target;


		public List<PetProjectile> Projectiles
		{
			get { return projectiles; }
		}

		public List<PetProjectile> DeleteProjectiles
		{
			get { return deleteProjectiles; }
		}

		public CharacterBase Owner
		{
			get { return owner; }
		}

		public CharacterBase Target
		{
			get { return target; }
		}
	
		public void Init( PetData data, int level, CharacterBase ownerChara, CharacterBase targetChara, Sprite petSprite )
		{
			// Parameters are looked up by pet index and level, so the same pet gets different
			// strength and heals at other levels.
			PetParamData petParamData = Singleton<MasterDataPet>.Instance.GetPetParamData( data.index, level );

			// 基礎ステ設定
			this.type = data.type;
			this.interval = data.interval;
			this.atk = petParamData.strength;
			this.skillProb = Singleton<JobSkillStatus>.Instance.petSkillProbSkillUp( data.skillProb );

			// 各キャラ設定
			this.owner = ownerChara;
			this.target = targetChara;

			// スキル設定
			this.healHpProportion = petParamData.healHitpoint;
			this.healBpProportion = petParamData.healBattlePoint;
			damageScale = petParamData.damageScale;

			// 浮遊時間
			floatDuration = Random.Range( 3f, 3.5f );

			sprite.sprite = petSprite;
		}

		public void InitDefaultPosition( Vector3 defaultPosition )
		{
			defaultPos = defaultPosition;
		}

		public void Action()
		{
			bool invokedSkill;

			if ( type != NoSkillPetType )
			{
				// スキル使用可能
				float rand = Random.Range( 0f, 100f );
				// With skillProb 30, a roll of 29.5 uses the skill and 30.1 attacks normally; 100
				// or more always uses the skill.
				invokedSkill = rand <= skillProb;
			}
			else
			{
				// スキル使用しない
				invokedSkill = false;
			}

			if ( !invokedSkill )
			{
				// 通常攻撃
				Attack( false );
			}
			else
			{
				// スキル発動
				InvokeSkill();
			}
		}

		/// <summary>
		/// Takes a projectile from pool key 0 and keeps it in projectiles so UpdateFrameProjectile
		/// moves it; target must be set, since its position is the aim point.
		/// </summary>
		public void Attack( bool petSkillAInvoked )
		{
			PetProjectile projectile = PetProjectilePool.Instance.Pop( 0 );
			int projectileAtk = Singleton<JobSkillStatus>.Instance.petDamageSkillUp( atk );

			float scale = 1f;
			if ( petSkillAInvoked )
			{
				scale = damageScale;
			}
			projectile.Init( projectileAtk, scale, this.transform.position, target.transform.position );
			projectile.Throw();
			projectiles.Add( projectile );
		}

		/// <summary>
		/// A type that is neither Attacker nor Healer uses the skill roll but does nothing.
		/// </summary>
		public void InvokeSkill()
		{
			if ( this.type == (int)PetJob.Attacker )
			{
				// ペット通常攻撃
				this.Attack( true );
			}
			else if ( this.type == (int)PetJob.Healer )
			{
				// 回復
				this.HealOwner();
			}
		}

		public void HealOwner()
		{
			if ( healHpProportion > 0 )
			{
				// 体力回復
				CharacterParameter param = this.owner.Param;
				// For example, a maxHp of 500 with healHpProportion 10 heals 500 * 0.1 = 50.
				float healHp = param.maxHp * (healHpProportion / 100);
				// 回復
				owner.HealHp( healHp );
			}

			if ( healBpProportion > 0 )
			{
				// B.P回復
				float healBp = this.owner.Param.maxBp * ( healBpProportion / 100 );
				// 回復
				owner.HealBp( healBp );
			}
		}

		public void UpdateFrame( float delta )
		{

			// アクション更新
			elapseAction += delta;
			// Subtracting interval keeps the leftover time, so actions stay on schedule. At most
			// one action runs per call, even if delta covers several intervals.
			if ( elapseAction >= this.interval )
			{
				this.Action();
				elapseAction -= this.interval;
			}

			// 上下に浮遊
			elapseFloat += delta;

			Vector3 pos = defaultPos;

			// Progress rises from 0 to 1 over the first half of the cycle and falls back to 0 over
			// the second half. With floatDuration 3, elapseFloat 0.75 gives 0.5 on the way up and
			// 2.25 gives 0.5 on the way down.
			float progress = 0f;
			float halfDuration = floatDuration * 0.5f;
			if ( elapseFloat <= halfDuration )
			{
				progress = elapseFloat / halfDuration;
			}
			else if ( elapseFloat <= floatDuration )
			{
				progress = ( elapseFloat - halfDuration ) / halfDuration;
				progress = 1f - progress;
			}

			// The overshoot is kept for the next cycle, and progress stays 0 on the call that
			// passes the end.
			if ( elapseFloat > floatDuration )
			{
				elapseFloat -= floatDuration;
				floatDuration = Random.Range( 3f, 3.5f );
			}

			// Only y moves, peaking one unit above defaultPos; x and z stay at defaultPos.
			pos.y += 1f * progress;
			this.gameObject.transform.position = pos;
		}

		public void UpdateFrameProjectile( float delta )
		{
			int len = projectiles.Count;

			deleteProjectiles.Clear();

			for ( int i = 0; i < len; ++i )
			{
				PetProjectile projectile = projectiles[i];

				projectile.UpdateFrame( delta );

				// A projectile is dropped once its flight ended, through reaching the target or a
				// hit, or once its alpha reached zero.
				if ( projectile.IsFinishedThrow() || projectile.IsHidden() )
				{
					deleteProjectiles.Add( projectile );
				}
			}

			// Removal runs after the update loop so projectiles is not changed while it is being
			// walked.
			len = deleteProjectiles.Count;
			for ( int i = 0; i < len; ++i )
			{
				projectiles.Remove( deleteProjectiles[i] );
			}
		}

		public void ChangeSpineTimeScale( float scale )
		{
		}

		public void EnableProjectilesCollider( bool enable )
		{
			int len = projectiles.Count;
			for ( int i = 0; i < len; ++i )
			{
				projectiles[i].EnableCollider( enable );
			}
		}

		/// <summary>
		/// Pass the frame delta on each call; every projectile reaches zero alpha after 0.25
		/// seconds of summed deltas, and the next UpdateFrameProjectile then drops it.
		/// </summary>
		public void FadeOutProjectiles( float delta )
		{
			int len = projectiles.Count;
			for ( int i = 0; i < len; ++i )
			{
				projectiles[i].FadeOut( delta );
			}
		}
	}
}
