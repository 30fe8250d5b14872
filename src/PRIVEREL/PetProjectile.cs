/*
 * A pet projectile that flies in a straight line from a start point to a target point over one
 * second, shrinking as it goes. Init resets it for reuse from a pool, Throw starts the flight and
 * UpdateFrame advances it. When its trigger meets an object tagged "Enemy", it damages that
 * character, plays a sound and hit effect and ends the flight. FadeOut separately lowers its alpha
 * until IsHidden reports it gone.
 */
using UnityEngine;
using Spine;

namespace PRIVEREL
{
	public class PetProjectile : MonoBehaviour
	{
		[SerializeField]
		private SpriteRenderer sprite;
		[SerializeField]
		private Collider2D collider;

		private int petAtk;
		private float defaultScale = 1f;
		private float startScale = 0.5f;
		private float endScale = 1.2f;
		private float damageScale = 1f;

		private Vector3 startPos;
		private Vector3 targetPos;

		private bool throwing;
		private float duration = 1;
		private float elapse;
		private float elapseAlpha;

		/// <summary>
		/// Resets timers, scale, full opacity and the collider so a reused object starts clean; it
		/// stays still until Throw is called.
		/// </summary>
		public void Init( int atk, float scale, Vector3 start, Vector3 target )
		{
			if ( collider == null )
			{
				collider = this.GetComponent<Collider2D>();
			}
			collider.enabled = true;

			petAtk = atk;
			damageScale = scale;

			startPos = start;
			targetPos = target;

			elapse = 0;
			elapseAlpha = 0;
			sprite.transform.localScale  = new Vector3( defaultScale, defaultScale, defaultScale );
			sprite.color = Color.white;
		}

		public PetProjectile Throw()
		{
			throwing = true;
			return this;
		}

		public void UpdateFrame( float delta )
		{
			if ( !throwing ) return;
			// After the last step, ratio is clamped to 1, so the projectile lands exactly on
			// targetPos and UpdateFrame then does nothing.
			if ( elapse >= duration ) return;

			elapse += delta;

			float ratio = elapse / duration;
			ratio = Mathf.Clamp01( ratio );

			this.transform.position = Vector3.Lerp( startPos, targetPos, ratio );

			// Scale runs from endScale at the start to startScale at the end; at ratio 0.5 it is
			// 0.25 + 0.6 = 0.85.
			float scale = startScale * ratio + endScale * ( 1f - ratio );
			float scaleCorrection = defaultScale * scale;
			sprite.transform.localScale = new Vector3( scaleCorrection, scaleCorrection, scaleCorrection );
		}

		public void FadeOut( float delta )
		{
			if ( sprite.color.a > 0f )
			{
				elapseAlpha += delta;
				
				// Alpha falls linearly to 0 over 0.25 seconds of summed delta, so 0.1 seconds
				// gives 0.6. Once it reaches 0, elapseAlpha stops growing.
				float ratio = elapseAlpha / 0.25f;
				ratio = 1 - ratio;
				ratio = Mathf.Clamp01( ratio );
				
				Color col = sprite.color;
				col.a = 1f * ratio;
				sprite.color = col;
			}
		}

		public bool IsHidden()
		{
			return sprite.color.a <= 0f;
		}

		public void EnableCollider( bool enable )
		{
			collider.enabled = enable;
		}

		public bool IsFinishedThrow()
		{
			// A projectile that was never thrown also counts as finished.
			if ( elapse >= duration || !throwing )
			{
				return true;
			}
			return false;
		}

		private void OnTriggerEnter2D( Collider2D other )
		{
			string tag = other.gameObject.tag;
			if ( tag == "Enemy" )
			{
				SoundManager.PlaySe( SeId.SE15_DamageKnife );

				// ダメージ計算
				int index = 0;
				CharacterBase target = other.gameObject.GetComponent<CharacterBase>();
				// Clearing throwing below makes IsFinishedThrow true, so the pet drops this
				// projectile on its next update.
				float damagedAdjust = target.HurtPetProjectile( index, petAtk, damageScale, false );
				damagedAdjust = damagedAdjust * damageScale;

				// エフェクト生成
				Vector3 pos = this.gameObject.transform.position;
				pos.z = pos.z - 1;
				EffectPlayer effect = EffectManager.Instance.CreateEffect( EffectID.Hit, pos, Quaternion.Euler( 0f, 0f, 0f ) );
				effect.Play();

				// 衝突したのでここで終了
				this.throwing = false;
			}
		}
	}
}
