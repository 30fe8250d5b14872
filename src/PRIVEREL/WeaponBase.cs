/*
 * Controls one thrown weapon from launch to impact. Init sets parameters, start and end points and
 * the trail; a Throw overload starts the flight; the caller then feeds frame deltas to
 * UpdateWeapon and polls IsFinishedThrow, and may fade it with FadeOut until IsHidden. Motion
 * follows a Bezier curve built from the trail type, or a straight line for knives. Scale and spin
 * are mirrored by dir. Trigger contacts either damage the opposing side or settle a clash between
 * weapons of the same trail by trading durability.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{

public class WeaponBase : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer	sprite;
	[SerializeField]
	private Collider2D		collider;


	/// <summary>
	/// Created on the first SetTrailType and updated in place afterward.
	/// </summary>
	private Bezier	bezier;
	private bool	throwing;


	private bool	enableRotation;
	private float	elapse;
	private float	elapseAlpha;

	private int		throwerStrength;


	/// <summary>
	/// 0 when the start is right of the end, so the weapon travels toward -x and hits "Enemy"; 1
	/// for the other direction, hitting "Player".
	/// </summary>
	private int			dir;
	private Vector3		startPos;
	private Vector3		endPos;

	private ISkill		skill;

	/// <summary>
	/// Bit mask of enabled bad statuses, with one bit per BadStatus index; the chances are kept in
	/// badStatusProb.
	/// </summary>
	protected int			badStatus;
	protected int[]			badStatusProb = new int[(int)BadStatus.Max];

	protected bool			ignoreDefence = false;
	protected bool			scaledAttack = false;
	
	protected WeaponParameter	param;

	private float	duration = 1.0f;
	private float	rotationDuration = 1.0f;
	private float	defaultScale = 1.0f;
	private float	startScale = 0.5f;
	private float	endScale = 1.2f;

	protected CharacterBase		thrower;
	protected CharacterBase		target;

	public bool Throwing
	{
		get { return throwing; }
	}

	public WeaponParameter Param
	{
		get { return param; }
		set { param = value; }
	}

	public CharacterBase Thrower
	{
		get { return thrower; }
	}

	public CharacterBase Target
	{
		get { return target; }
	}

	private void Awake()
	{
		// The prefab's x scale is captured once and used as the base for the per-frame scale in
		// UpdatePos.
		defaultScale = sprite.transform.localScale.x;
	}

	/// WeaponBase初期化
	public void Init( WeaponParameterData paramData, int id, int lv, CharacterBase throwerChara, CharacterBase targetChara, Vector3[] startPositions, Vector3 end, WeaponType trailType )
	{
		if( collider == null ){
			collider = GetComponent<Collider2D>();
		}

		collider.enabled = true;

		WeaponData weaponData = MasterDataWeapon.Instance.GetWeaponData( id );

		param.attack			= paramData.attack;
		param.durability		= paramData.durability;
		param.consumeBp			= paramData.useBp;
		param.prepare			= paramData.time;
		param.type				= weaponData.type;
		param.trail				= (int)trailType;

		scaledAttack			= paramData.scaledAttack;

		thrower					= throwerChara;
		target					= targetChara;

		// The start position must be set before SetTrailType, which builds its control points from
		// startPos and endPos.
		SetStartPos( (WeaponType)param.trail, startPositions );

		endPos					= end;

		Vector3			dirVec = endPos - startPos;
		float			rot;

		if( startPos.x > end.x )
		{
			dir = 0;
		}
		else
		{
			dir = 1;
		}

		if( dir == 1 )
		{
			// Both branches leave dirVec pointing toward -x. Since y is then zeroed, the angle
			// below only reflects the depth (z) offset, and Vector3.Angle drops its sign.
			dirVec = startPos - endPos;
		}



		dirVec.y = 0.0f;
		SetTrailType( (WeaponType)param.trail );

		rot	= Vector3.Angle(-Vector3.right, dirVec);
		this.transform.rotation = Quaternion.Euler(0f, rot, 0f);

		if( param.trail == (int)WeaponType.Knife )
		{
			dirVec = endPos - startPos;

			if( dir == 0 )
			{
				dirVec.z = 0.0f;
				rot	= Vector3.Angle(-Vector3.right, dirVec);
				// Knives fly straight, so their sprite is tilted in the screen plane to point
				// along the line. The dir 1 case uses the opposite offset and mirrors x.
				sprite.transform.localRotation = Quaternion.Euler( 0, 0, -rot + 90 );
			}
			else
			{
				dirVec = startPos - endPos;
				dirVec.z = 0.0f;
				rot	= Vector3.Angle(-Vector3.right, dirVec);
				sprite.transform.localRotation = Quaternion.Euler( 0, 0, -rot - 90 );


				Vector3 scale = sprite.transform.localScale;
				scale.x = -scale.x;
				sprite.transform.localScale = scale;
			}
		}

		if( dir == 0 )
		{
			// UpdatePos reaches endScale at t 0 and startScale at t 1. So a dir 0 throw shrinks
			// from 1.2 to 0.5, and a dir 1 throw grows from 0.5 to 1.2.
			startScale = 0.5f;
			endScale = 1.2f;
		}
		else{
			startScale = 1.2f;
			endScale = 0.5f;
		}

		// Cleared on every Init, so statuses set for an earlier throw on the same object do not
		// carry over.
		badStatus = 0;	// すべて素通し
		for( int i = 0; i < badStatusProb.Length; i++ )
		{
			badStatusProb[i] = 0;
		}

		
		if( param.trail != (int)WeaponType.Knife )
		{
			enableRotation = true;
			// Time for one full spin, picked at random per Init. Knives do not spin.
			rotationDuration = Random.Range( 0.5f, 1.0f );
		}
		else
		{
			enableRotation = false;
		}
		
		
		Sprite weaponSprite = ResidentResourceManager.Instance.GetWeaponSprite( weaponData.spriteId );

		SetWeaponSprite( weaponSprite );
		sprite.color = Color.white;

		ignoreDefence = false;
	}

	/// ウェポンのスプライトを設定
	public void SetWeaponSprite(Sprite weaponSprite)
	{
		sprite.sprite = weaponSprite;
	}


	/// ウェポンの軌道(ペジェ曲線のコントロールポイント)をセット
	public void SetTrailType(WeaponType trailType )
	{
		Vector3		posP0 = startPos;
		Vector3		posP1 = startPos;
		Vector3		posP2 = endPos;
		Vector3		posP3 = endPos;

		param.trail = (int)trailType;
		switch( trailType )
		{
			case WeaponType.Knife:
				// Knives use only p0 and p3, which are both raised by 1.5, because UpdatePos lerps
				// straight between them.
				duration = 1.0f;

				posP0.y += 1.5f;
				posP3.y += 1.5f;

				break;

			case WeaponType.Sword:
				// Heavier trails take longer and arc higher: Sword 1.25 s and 9 up, Axe 1.5 s and
				// 17, Special 1.75 s and 25. Any other type keeps the last duration and a flat
				// line.
				duration = 1.25f;


				posP1.y += 9.0f;
				posP2.y += 9.0f;

				break;

			case WeaponType.Axe:
				duration = 1.5f;

				posP1.y += 17.0f;
				posP2.y += 17.0f;

				break;

			case WeaponType.Special:
				duration = 1.75f;

				posP1.y += 25.0f;
				posP2.y += 25.0f;
				break;
		}

		if( bezier != null )
		{
			bezier.p0 = posP0;
			bezier.p1 = posP1;
			bezier.p2 = posP2;
			bezier.p3 = posP3;
		}
		else
		{
			bezier = new Bezier( posP0, posP1, posP2, posP3 );
		}
		
	}

	/// ウェポンを投げる前にセットする。
	public void SetStartPos(WeaponType trailType, Vector3[] startPositions )
	{
		// startPositions is indexed by trail type, so it needs one entry for each WeaponType
		// value.
		Vector3	posP = startPositions[(int)trailType];

		this.transform.position = posP;
		startPos = posP;
	}

	/// ウェポンを投げる
	public void Throw()
	{
		throwing = true;
		this.gameObject.SetActive( true );

		elapse = 0.0f;
		elapseAlpha = 0.0f;

		// Strength is read when the throw starts, and that value is used for damage on hit.
		throwerStrength = thrower.Param.strength;
	}
	
	/// ウェポンを投げる
	public void Throw( ISkill invokedSkill, WeaponType trailType, Vector3[] startPositions )
	{
		skill = invokedSkill;
		if( skill != null ){
			skill.Thrown(this);
		}

		// SetStartPos must run before SetTrailType, or the curve starts from the previous
		// position.
		SetStartPos( trailType, startPositions );
		SetTrailType( trailType );
		Throw();
	}

	/// ウェポンを投げる
	public void Throw( WeaponType trailType )
	{
		// This overload keeps the current start position and only rebuilds the curve.
		skill = null;
		SetTrailType( trailType );
		Throw();
	}

	/// ウェポンの投擲中の時間の更新(回転etc..)
	public void UpdateWeapon(float delta)
	{
		if( throwing == false )
		{
			return;
		}

		// Time only advances while throwing, so a hit or broken weapon freezes the motion.
		elapse += delta;

		UpdatePos( delta );

		if( enableRotation )
		{
			UpdateRotation( delta );
		}

		return;
	}

	/// ウェポンの位置の更新(ペジェ曲線)
	public void UpdatePos(float delta)
	{
		// t is not clamped here. Knives stop at the end because Vector3.Lerp clamps t, and callers
		// use IsFinishedThrow to stop at duration.
		float		t = elapse / duration;

		if( param.trail == (int)WeaponType.Knife )
		{
			this.transform.position = Vector3.Lerp( bezier.p0, bezier.p3, t );
		}
		else
		{
			this.transform.position = bezier.GetPointAtTime( t );
		}

		// Example: dir 0 at t 0.5 gives 0.5*0.5 + 1.2*0.5 = 0.85 times defaultScale.
		float sT = startScale * t + endScale * (1.0f-t);
		float scale = defaultScale * sT;
		if( dir == 1 ){
			sprite.transform.localScale = new Vector3( -scale, scale, scale );
		}
		else{
			sprite.transform.localScale = new Vector3( scale, scale, scale );
		}
		return ;
	}

	/// ウェポンの回転の更新(回転速度は線形補間)
	public void UpdateRotation(float delta)
	{
		// The angle grows without bound. Example: elapse 0.3 with rotationDuration 0.6 gives 180
		// degrees, reversed for dir 1.
		float		t =  elapse / rotationDuration;
		float		angle = 360.0f * t;

		if( dir == 1 )
		{
			angle = -angle;
		}

		sprite.gameObject.transform.localRotation = Quaternion.Euler( 0, 0, angle );
	}

	/// ウェポンのフェードアウト
	public void FadeOut(float delta)
	{
		if( sprite.color.a <= 0.0f ){
			return ;
		}

		elapseAlpha += delta;
		// Alpha falls from 1 to 0 over 0.25 s of summed deltas. Example: 0.1 s in gives t 0.6,
		// which becomes the alpha.
		float		t =  elapseAlpha / 0.25f;

		t = 1.0f - t;

		t = Mathf.Clamp01( t );

		Color c = sprite.color;

		c.a = 1.0f * t;

		sprite.color = c;


		return;
	}

	public bool IsHidden()
	{
		if( sprite.color.a <= 0.0f ){
			return true;
		}

		return false;
	}

	/// ウェポンのダメージを適用
	public void TakeDamage(int damage)
	{
		// Durability only drops while positive. Reaching zero or below ends the throw, and a
		// weapon already at zero is left as it is.
		if(param.durability > 0){
			param.durability -= damage;

			if(param.durability <= 0){
				throwing = false;
			}
		}

	}

	/// ウェポンスプライト表示のスケール設定
	public void SetScaleWeaponSprite(float scale)
	{
		sprite.transform.localScale = new Vector3( scale, scale, scale );
	}

	/// 攻撃をヒットさせたときの状態異常効果を設定
	/// @param	status	状態異常
	/// @param	prob	発動率
	public void SetBadStatus(BadStatus status, int prob){
		// Each status owns one bit. Calling this again for the same status keeps the bit and
		// replaces its chance.
		int key = 0x1 << (int)status;

		badStatus |= key;

		badStatusProb[(int)status] = prob;
	}

	/// 攻撃をヒットさせたときに状態異常が発動するかどうか
	public bool IsEnableBadStatus(BadStatus status)
	{
		int key = 0x1 << (int)status;

		if( (badStatus & key) == key )
		{
			return true;
		}

		return false;
	}


	/// 敵の防御を無視
	public void SetIgnoreDeffence(bool enable)
	{
		ignoreDefence = enable;
	}

	/// コライダーのアクティブを設定
	public void EnableCollider(bool enable)
	{
		collider.enabled = enable;
	}

	// 投擲を完了
	public bool IsFinishedThrow()
	{
		// The throw is done when its flight time has run out or when a hit or clash has stopped
		// it.
		if( (elapse >= duration) || (throwing == false) ){
			return true;
		}

		return false;
	}

	/// ダメージ時SE
	private void PlayDamageSe()
	{
		// Special has no case, so its hits are silent.
		switch (param.type) {
		case (int)WeaponType.Knife: SoundManager.PlaySe(SeId.SE15_DamageKnife); break;
		case (int)WeaponType.Sword: SoundManager.PlaySe(SeId.SE16_DamageSword); break;
		case (int)WeaponType.Axe: SoundManager.PlaySe(SeId.SE17_DamageAxe); break;
		}
	}

	/// 衝突処理
	private void OnTriggerEnter2D(Collider2D other)
	{
		string tag = other.gameObject.tag;

		// A weapon only damages the side it was thrown at, chosen by dir and the other object's
		// tag.
		if( ( dir == 0 && tag == "Enemy" ) || ( dir == 1 && tag == "Player" ) )
		{		// 対キャラ
			float damage = other.gameObject.GetComponent<CharacterBase>().Hurt( param.attack, throwerStrength, 1.0f, ignoreDefence );

			PlayDamageSe();

			Vector3 vec = gameObject.transform.position;
			// The hit effect is moved 1 unit along -z from the weapon's position.
			vec.z -= 1.0f;

			EffectPlayer effect = EffectManager.Instance.CreateEffect( EffectID.Hit, vec, Quaternion.Euler( 0, 0, 0 ) );
			effect.Play();
			if( skill != null )
			{
				skill.Hit( thrower, target, damage );
			}
			
			
			if( tag == "Enemy")
			{
				// HP drain only applies when a player-side throw hits an enemy.
				AccesaryStatus.Instance.PlayerAccessoryDrainHP(thrower, target, damage);
			}

			for( int i = 0; i < (int)BadStatus.Max; i++ )
			{
				if( IsEnableBadStatus( (BadStatus)i ) )
				{
					// Statuses go to the stored target, not to the collider's character.
					target.ReceiveStatusAilment( (BadStatus)i , badStatusProb[i] );
				}
			}

			// Stopping the throw here prevents a second hit from later contacts.
			throwing = false;
			skill = null;
		}
		else if( tag == "Weapon" )
		{		// 対武器
			WeaponBase otherSword = other.gameObject.GetComponent<WeaponBase>();

			// Only weapons on the same trail clash; others pass through each other.
			if( param.trail != otherSword.Param.trail )
			{
				return;
			}

			// Unity calls both weapons of a clash; the second call finds one of them done.
			if( otherSword.Throwing == false || throwing == false )
			{
				return;
			}

			if( thrower.tag == otherSword.Thrower.tag )
			{
				return;
			}
		
			// Both durabilities are read first. If this weapon's value were read after its own
			// TakeDamage, the other would take reduced damage. Example: 5 against 3 leaves 2 and
			// 0, so only the stronger one keeps flying; equal values stop both.
			int sword1Durability	= param.durability;
			int sword2Durability	= otherSword.Param.durability;
			TakeDamage( sword2Durability );
			otherSword.TakeDamage( sword1Durability );
			EffectPlayer effect = EffectManager.Instance.CreateEffect( EffectID.Hit, gameObject.transform.position, Quaternion.Euler( 0, 0, 0 ) );
			effect.Play();
			SoundManager.PlaySe(SeId.SE14_WeaponCollide);
		}
		
	}
}

}	// namespace PRIVEREL
