/*
 * Models timed status ailments on a CharacterBase. The public Happened, Update and Finished calls
 * forward to protected hooks that subclasses override, and Update returns true once the remaining
 * duration has reached zero. Each update counts durationTime down and elapsedTime up unless Stop
 * has paused them; Start resumes them. The subclasses fix each ailment's length: death 0 s,
 * paralysis 15 s, poison 60 s with periodic damage, skill seal 30 s.
 */
using UnityEngine;

namespace PRIVEREL
{
	public abstract class StatusAilmentBase : IStatusAilment
	{
		protected float startTime;
		protected float durationTime;
		protected float elapsedTime;

		protected bool stopping;

		public StatusAilmentBase( float start, float duration )
		{
			startTime = start;
			durationTime = duration;
		}

		public void Happened( CharacterBase character )
		{
			OnHappend( ref character );
		}

		public bool Update( CharacterBase character, float deltaTime )
		{
			return OnUpdate( ref character, deltaTime );
		}

		public void Finished( CharacterBase character )
		{
			OnFnished( ref character );
		}

		public virtual bool IsFinished()
		{
			return durationTime <= 0.0f;
		}

		/// <summary>
		/// Keeps the remaining duration; the subclasses below override this to restore their full
		/// length.
		/// </summary>
		public virtual void Reset( float start )
		{
			startTime = start;
		}

		public virtual void Reset( float start, float duration )
		{
			startTime = start;
			durationTime = duration;
		}

		public virtual void Start()
		{
			stopping = false;
		}

		public virtual void Stop()
		{
			stopping = true;
		}

		protected virtual void OnHappend( ref CharacterBase character )
		{
		}

		protected virtual bool OnUpdate( ref CharacterBase character, float deltaTime )
		{
			if( !stopping )
			{
				elapsedTime += deltaTime;
				durationTime -= deltaTime;
			}

			return durationTime <= 0.0f;
		}

		protected virtual void OnFnished( ref CharacterBase character )
		{
		}

		protected virtual void OnReset( float start )
		{
		}
	}

	/// <summary>
	/// 死状態異常処理
	/// </summary>
	public class StatusDeath : StatusAilmentBase
	{
		/// <summary>
		/// Zero duration makes IsFinished true from the start.
		/// </summary>
		public StatusDeath() : base ( 0.0f, 0.0f ) {}

		protected override void OnHappend( ref CharacterBase character )
		{
			// Through Hurt, so that the defeat is seen (OnDefeated and its event).
			character.Hurt( character.Param.hp, false );
		}

		public override void Reset( float start )
		{
			base.Reset( start );

			durationTime = 0.0f;
		}
	}

	/// <summary>
	/// 麻痺状態異常処理
	/// </summary>
	public class StatusParalysis : StatusAilmentBase
	{
		/// <summary>
		/// 時間経過以外で何かアクションを起こしたい場合にオーバーライドしてください
		/// </summary>
		public StatusParalysis( float start ) : base ( start, 15.0f ) {}
		
		public override void Reset( float start )
		{
			base.Reset( start );
			
			durationTime = 15.0f;
		}
	}

	/// <summary>
	/// 毒状態異常処理
	/// </summary>
	public class StatusPoison : StatusAilmentBase
	{
		public StatusPoison( float start ) : base ( start, 60.0f ) {}

		protected override bool OnUpdate( ref CharacterBase character, float deltaTime )
		{
			if( !stopping )
			{
				elapsedTime += deltaTime;
				durationTime -= deltaTime;

				// Measured before this update's tick, as a percentage of max HP.
				float hpPer = character.Param.hp * 100.0f / character.Param.maxHp;
				bool hurtable = hpPer > 5.0f;

				// One tick every 5 s of unpaused time. The remainder is kept, so 5.3 s leaves 0.3
				// s towards the next tick.
				if( elapsedTime > 5.0f )
				{
					elapsedTime -= 5.0f;

					if( hurtable )
					{
						// Deals 5% of max HP, truncated; maxHp 250 deals 12. At 5% HP or below
						// nothing is dealt, for example hp 10 of 200.
						float hurt = ( character.Param.maxHp * 0.05f );
						character.Hurt( (int)hurt, true );
					}
				}
			}

			return durationTime <= 0.0f;
		}

		public override void Reset( float start )
		{
			base.Reset( start );

			durationTime = 60.0f;
		}
	}

	/// <summary>
	/// スキル封印状態異常処理
	/// </summary>
	public class StatusSealSkill : StatusAilmentBase
	{
		public StatusSealSkill( float start ) : base ( start, 30.0f ) {}

		public override void Reset( float start )
		{
			base.Reset( start );

			durationTime = 30.0f;
		}
	}
}
