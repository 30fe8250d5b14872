/*
 * Gives the battle logic one scene-wide point for driving the battle HUD; it calls these methods
 * each frame, since this class has no Update of its own. Short-lived effects, the enemy weapon
 * slashes and the rising damage numbers, are popped from keyed object pools and tracked in a
 * display list. UpdateTrails and UpdateDmageText return them to the pool once they report they are
 * done. The Pool methods must therefore run before any Play or Popup call. The other members write
 * gauges, texts, ailment icons, input blockers and tutorial dialogs straight to serialized
 * references.
 */
using System.Collections;
using System.Collections.Generic;
using CalviVio;
using AssetBundles;
using UnityEngine;
using UnityEngine.UI;
using PRIVEREL;

namespace PRIVEREL
{
	public class BattleUi : SingletonMonoBehaviour<BattleUi>
	{
		/// <summary>
		/// Member order is the index into buttonBlocks: All 0, Menu 1, BattleSpeed 2, BattleAuto 3,
		/// then Weapon00 to Weapon04 at 4 to 8. buttonBlocks needs nine entries for every block
		/// method to find its image.
		/// </summary>
		enum ButtonBlock
		{
			All,
			Menu,
			BattleSpeed,
			BattleAuto,
			
			Weapon00,
			Weapon01,
			Weapon02,
			Weapon03,
			Weapon04
		}

		readonly int ButtonBlockAll = 0;
		readonly int ButtonBlockMenu;

		/// <summary>
		/// Template registered under key 0 in DamageTextPool by PoolDamageText; PopupDamage pops
		/// with the same key.
		/// </summary>
		[SerializeField]
		private GameObject damegeTextPrefab;


		/// <summary>
		/// Parents for damage numbers. PopupDamage reparents each popped text here and
		/// DamageText.Init zeroes its anchored position, so every number starts at the root's
		/// origin.
		/// </summary>
		[SerializeField]
		private Transform playerDamageRoot;
		[SerializeField]
		private Transform monsterDamageRoot;

		[SerializeField]
		private Image imageBattleBg;

		/// <summary>
		/// Templates for each enemy slash kind, registered by PoolMonsterWeaponTrail under the int
		/// value of the matching WeaponType.
		/// </summary>
		[SerializeField]
		private EnemyWeaponTrail knifeTrail;
		[SerializeField]
		private EnemyWeaponTrail swordTrail;
		[SerializeField]
		private EnemyWeaponTrail axeTrail;

		/// <summary>
		/// Parents that PlayWeaponTrail attaches a popped slash to before scattering it around the
		/// root.
		/// </summary>
		[SerializeField]
		private Transform knifeTrailRoot;
		[SerializeField]
		private Transform swordTrailRoot;
		[SerializeField]
		private Transform axeTrailRoot;

		/// <summary>
		/// Holds the slashes currently animating. The second list only collects finished slashes
		/// during a pass of UpdateTrails, so nothing is removed from the first list while it is
		/// being indexed.
		/// </summary>
		private List<EnemyWeaponTrail> displayEnemyWeaponTrails = new List<EnemyWeaponTrail>();
		private List<EnemyWeaponTrail> removeEnemyWeaponTrails = new List<EnemyWeaponTrail>();

		/// <summary>
		/// Indexed by weapon number in every per-button method below; an index outside the array
		/// throws.
		/// </summary>
		[SerializeField]
		private WeaponButtonRecast[] weaponButtons;

		/// <summary>
		/// Only exposed through the properties below; nothing in this class writes their fill.
		/// </summary>
		[SerializeField]
		private RectMaskGauge hpGauge;
		[SerializeField]
		private RectMaskGauge bpGauge;

		[SerializeField]
		private RectMaskGauge monsterHpGauge;
		[SerializeField]
		private RectMaskGauge monsterBpGauge;
		
		public Image ImageBattleBg{ get{ return imageBattleBg; } }

		public WeaponButtonRecast[] WeaponButtons{ get{ return weaponButtons; } }

		public RectMaskGauge HpGauge{ get{ return hpGauge; } }
		public RectMaskGauge BpGauge{ get{ return bpGauge; } }
		public RectMaskGauge MonsterHpGauge{ get{ return monsterHpGauge; } }
		public RectMaskGauge MonsterBpGauge{ get{ return monsterBpGauge; } }

		[SerializeField]
		private Text hpText;
		[SerializeField]
		private Text bpText;

		/// <summary>
		/// Two images each: index 0 is shown for the off state and index 1 for the on state, as
		/// switched by ChangeBattleSpeedState and ChangeAutoBattleMode.
		/// </summary>
		[SerializeField]
		private Image[] battleSpeedState;
		[SerializeField]
		private Image[] autoBattleMode;
		[SerializeField]
		private Text dropItemText;
		[SerializeField]
		private Text coinText;

		[SerializeField]
		private Image playerStatusAlimentImage;
		[SerializeField]
		private Image monsterStatusAlimentImage;
		/// <summary>
		/// Indexed by the ailment state: 0 poison, 1 skill seal, 2 paralysis.
		/// </summary>
		[SerializeField]
		private Sprite[] statusAilmentSprites;

		/// <summary>
		/// -1 means no ailment icon is being cycled; 0 to 2 select the sprite in
		/// statusAilmentSprites.
		/// </summary>
		private int playerStatusAlimentState = -1;
		private int monsterStatusAlimentState = -1;

		/// <summary>
		/// Seconds into the current two-second icon cycle: fade in until 0.5, hold until 1.5, fade
		/// out until 2.0.
		/// </summary>
		private float playerStatusAlimentElapse = 0.0f;
		private float monsterStatusAlimentElapse = 0.0f;
		/// <summary>
		/// Set when a cycle completes; the next update then moves the icon on to the following
		/// active ailment.
		/// </summary>
		private bool playerStatusAlimentStateChanged = false;
		private bool monsterStatusAlimentStateChanged = false;

		[SerializeField]
		private Text playerLevelText;
		[SerializeField]
		private Text playerNameText;
		[SerializeField]
		private Text monsterLevelText;
		[SerializeField]
		private Text monsterNameText;

		/// <summary>
		/// Filled by LoadPetSprites and null until that coroutine has run.
		/// </summary>
		private Sprite[] petSprites;
		public Sprite[] PetSprites { get { return petSprites; } }
		
		/// <summary>
		/// One blocker Image per ButtonBlock member; the EnableButtonBlock methods toggle each
		/// image's enabled flag.
		/// </summary>
		[SerializeField]
		private Image[] buttonBlocks;

		[SerializeField]
		private TutorialRectMask mask;
		[SerializeField]
		private DialogPanel tutorialDialog;
		[SerializeField]
		private Image tutorialTouchScreen;
		[SerializeField]
		private CanvasGroup tutorialExplainTrail;
		public CanvasGroup TutorialExplainTrail{ get{ return tutorialExplainTrail; } }
		/// <summary>
		/// スクリーンタッチしたときの通知
		/// </summary>
		/// <value>The on touch screen event.</value>
		public System.Action OnTouchScreenEvent { get; set; }
		
		[SerializeField]
		private DialogPanel tipsDialog;

		[SerializeField]
		private SkillNameDisplay skillNmaeDisplay;

		/// <summary>
		/// 武器アイコン一覧をロードする
		/// </summary>
		public IEnumerator LoadPetSprites()
		{
			// The callback copies each loaded object into petSprites with as, so an entry that is
			// not a Sprite becomes null. Because yield return waits for the load, the array is
			// filled before the bundle is unloaded below.
			yield return StartCoroutine( AssetLoader.Instance.LoadMultipleSprite( "texture/pets", "pets", (loadData)=>{
				petSprites = new Sprite[loadData.Length];
				for( int i=0; i<loadData.Length; i++ )
				{
					petSprites[i] = loadData[i] as Sprite;
				}
			} ) );
			
			// アセットバンドルアンロード
			AssetBundleManager.UnloadAssetBundle("texture/pets", false);
		}

		/// <summary>
		/// エネミーの斬撃用プールを作る
		/// </summary>
		/// <param name="num">破棄しないと判断される最低限の数</param>
		public void PoolMonsterWeaponTrail( int num )
		{
			// Pool keys are the WeaponType values cast to int, the same keys that PlayKnifeTrail,
			// PlaySwordTrail and PlayAxeTrail pop from.
			EnemyWeaponTrailPool.Instance.Pool( (int)WeaponType.Knife, knifeTrail.gameObject, num );
			EnemyWeaponTrailPool.Instance.Pool( (int)WeaponType.Sword, swordTrail.gameObject, num );
			EnemyWeaponTrailPool.Instance.Pool( (int)WeaponType.Axe, axeTrail.gameObject, num );
		}

		/// <summary>
		/// ダメージ表示用プールを作る
		/// </summary>
		/// <param name="num">破棄しないと判断される最低限の数</param>
		public void PoolDamageText( int num )
		{
			// Every damage number shares key 0.
			DamageTextPool.Instance.Pool( 0, damegeTextPrefab, num );
		}

		/// <summary>
		/// 斬撃効果を演出する
		/// </summary>
		/// <param name="type">種類</param>
		public void PlayTrail( WeaponType type )
		{
			// WeaponType values other than Knife, Sword and Axe play nothing.
			switch( type )
			{
			case WeaponType.Knife: PlayKnifeTrail(); break;
			case WeaponType.Sword: PlaySwordTrail(); break;
			case WeaponType.Axe: PlayAxeTrail(); break;
			}
		}

		/// <summary>
		/// 斬撃演出
		/// </summary>
		/// <param name="trail">EnemyWeaponTrail</param>
		/// <param name="root">表示位置の親</param>
		private void PlayWeaponTrail( EnemyWeaponTrail trail, Transform root )
		{
			trail.gameObject.transform.SetParent( root );
			// Random.Range with ints excludes the maximum, so rx and ry run from -5 to 4 and the
			// offset on each axis runs from -15 to 12. For example, rx 4 and ry -2 put the slash
			// at (12, -6).
			int rx = Random.Range(-5,5);
			int ry = Random.Range(-5,5);
			Vector3 lpos = new Vector3(rx*3, ry*3, 0.0f);
			trail.gameObject.transform.localPosition = lpos;
			// Scale is reset after reparenting, because SetParent keeps the world scale and would
			// otherwise leave a scale adjusted to the new parent.
			trail.gameObject.transform.localScale = Vector3.one;
			
			trail.PlayTrail();
		}

		/// <summary>
		/// ナイフ斬撃演出
		/// </summary>
		public void PlayKnifeTrail()
		{
			EnemyWeaponTrail trail = EnemyWeaponTrailPool.Instance.Pop( (int)WeaponType.Knife );
			PlayWeaponTrail( trail, knifeTrailRoot );
			// Registered so that UpdateTrails advances it and returns it to the pool when it is
			// done.
			displayEnemyWeaponTrails.Add( trail );
		}

		/// <summary>
		/// 剣（片手）斬撃演出
		/// </summary>
		public void PlaySwordTrail()
		{
			EnemyWeaponTrail trail = EnemyWeaponTrailPool.Instance.Pop( (int)WeaponType.Sword );
			PlayWeaponTrail( trail, swordTrailRoot );
			displayEnemyWeaponTrails.Add( trail );
		}

		/// <summary>
		/// 斧（片手）斬撃演出
		/// </summary>
		public void PlayAxeTrail()
		{
			EnemyWeaponTrail trail = EnemyWeaponTrailPool.Instance.Pop( (int)WeaponType.Axe );
			PlayWeaponTrail( trail, axeTrailRoot );
			displayEnemyWeaponTrails.Add( trail );
		}

		/// <summary>
		/// 斬撃演出を更新する
		/// </summary>
		/// <param name="delta"></param>
		public void UpdateTrails( float delta )
		{
			// Two passes: the first advances every slash and collects those whose Enable is false;
			// the second removes them and pushes their objects back to the pool. This way no
			// removal shifts indices during the first loop.
			removeEnemyWeaponTrails.Clear();
			for( int i=0; i<displayEnemyWeaponTrails.Count; i++ )
			{
				EnemyWeaponTrail trail = displayEnemyWeaponTrails[i];
				trail.UpdateTrail( delta );

				if( !trail.Enable )
				{
					removeEnemyWeaponTrails.Add( trail );
				}
			}

			for( int i=0; i<removeEnemyWeaponTrails.Count; i++ )
			{
				EnemyWeaponTrail trail = removeEnemyWeaponTrails[i];
				displayEnemyWeaponTrails.Remove( trail );
				EnemyWeaponTrailPool.Instance.Push( trail.gameObject );
			}
		}

		/// <summary>
		/// ウエポンボタンを入力に利用できる状態にする
		/// </summary>
		/// <param name="index">武器の番号</param>
		public void StartWeaponRecast( int index )
		{
			weaponButtons[index].StartRecast();
		}

		/// <summary>
		/// ウエポンボタンのクールタイムが終わったことを通知する
		/// </summary>
		/// <param name="index">武器の番号</param>
		public void EndWeaponRecast( int index )
		{
			weaponButtons[index].EndRecast();
		}

		/// <summary>
		/// ウエポンボタンを待機している状態にする
		/// </summary>
		/// <param name="index">武器の番号</param>
		public void SetEnptyWeaponButton( int index )
		{
			weaponButtons[index].SetEnpty( true );
		}

		/// <summary>
		/// ウエポンボタンが入力できる状態かどうかを変更する
		/// </summary>
		/// <param name="index">武器の番号</param>
		/// <param name="enable">入力できるかどうか</param>
		public void SetEnableWeaponButton( int index, bool enable )
		{
			// The second argument to SetEnable is always true here.
			weaponButtons[index].SetEnable( enable, true );
		}

		/// <summary>
		/// ゲージを更新する
		/// </summary>
		/// <param name="t"></param>
		public void UpdateRecastGauge( int index, float t )
		{
			weaponButtons[index].UpdateRecast( t );
		}

		/// <summary>
		/// すべての待機中武器ボタンの点滅状態を更新する
		/// </summary>
		/// <param name="delta"></param>
		public void UpdateFlashingGauge( float delta )
		{
			// Calls UpdateFlashing on every button each time, whatever its state.
			for( int i=0; i<weaponButtons.Length; i++ )
			{
				weaponButtons[i].UpdateFlashing( delta );
			}
		}

		/// <summary>
		/// ウエポンボタンのクールタイムを再生する
		/// </summary>
		/// <param name="index">武器の番号</param>
		/// <param name="wait">クールタイム</param>
		public void Recast( int index, float wait )
		{
			weaponButtons[index].StartRecast( wait );
		}

		/// <summary>
		/// HPのテキスト表示を更新する
		/// </summary>
		/// <param name="current"></param>
		public void UpdateHpText( float current, float max )
		{
			// The int cast truncates both values toward zero; for example, current 45.8 and max
			// 120 shows "45 / 120".
			hpText.text = ((int)current) + " / " + ((int)max);
		}

		/// <summary>
		/// BPのテキスト表示を更新する
		/// </summary>
		/// <param name="current"></param>
		public void UpdateBpText( float current, float max )
		{
			bpText.text = ((int)current) + " / " + ((int)max);
		}

		/// <summary>
		/// 味方の状態異常表示の更新
		/// </summary>
		/// <param name="delta">Delta.</param>
		/// <param name="poison">Poison.</param>
		/// <param name="sealSkill">Seal skill.</param>
		/// <param name="paralysis">Paralysis.</param>
		public void UdpatePlayerStatusAliment( float delta, bool poison, bool sealSkill, bool paralysis )
		{
			// Player and monster share one routine; the ref arguments keep each side's cycle in
			// its own fields.
			UdpateStatusAliment( delta, poison, sealSkill, paralysis, ref playerStatusAlimentElapse, ref playerStatusAlimentState, ref playerStatusAlimentStateChanged, ref playerStatusAlimentImage );
		}

		/// <summary>
		/// 敵の状態異常表示の更新
		/// </summary>
		/// <param name="delta">Delta.</param>
		/// <param name="poison">Poison.</param>
		/// <param name="sealSkill">Seal skill.</param>
		/// <param name="paralysis">Paralysis.</param>
		public void UdpateMonsterStatusAliment( float delta, bool poison, bool sealSkill, bool paralysis )
		{
			UdpateStatusAliment( delta, poison, sealSkill, paralysis, ref monsterStatusAlimentElapse, ref monsterStatusAlimentState, ref monsterStatusAlimentStateChanged, ref monsterStatusAlimentImage );
		}

		/// <summary>
		/// 状態異常表示の更新
		/// </summary>
		/// <param name="delta">Delta.</param>
		/// <param name="poison">Poison.</param>
		/// <param name="sealSkill">Seal skill.</param>
		/// <param name="paralysis">Paralysis.</param>
		public void UdpateStatusAliment( float delta, bool poison, bool sealSkill, bool paralysis, ref float elapse, ref int state, ref bool changed, ref Image img )
		{
			// col is a copy, so alpha changes take effect only when it is written back to
			// img.color below.
			Color col = img.color;

			if( !poison && !paralysis && !sealSkill )
			{
				// With no ailment active and the icon already fully transparent, nothing is done,
				// which keeps an idle icon hidden without further work.
				if( col.a <= 0.0f )
				{
					return;
				}
				else if( col.a > 0.0f && elapse < 1.5f )
				{
					// If the icon is still showing and not yet fading out, the cycle jumps to 1.5
					// s so it starts fading out at once, and state -1 stops it from wrapping into
					// another cycle.
					elapse = 1.5f;
					state = -1;
				}
			}
			else
			{
				// This is the first ailment after an idle period. It picks the first active one in
				// the order poison, skill seal, paralysis and restarts the cycle with a fade-in.
				if( state == -1 )
				{
					if( poison )
						state = 0;
					else if( sealSkill )
						state = 1;
					else
						state = 2;

					img.sprite = statusAilmentSprites[state];

					elapse = 0.0f;
					changed = false;
				}
				else if( state > -1 )
				{
					// The icon advances only at the end of a full cycle. It moves to the next
					// active ailment after the current one in the order poison, skill seal,
					// paralysis, wrapping round. If no other ailment is active, the state stays
					// and the same icon fades in again. For example, state 0 with poison and
					// paralysis active moves to 2.
					if( changed )
					{
						if( state == 0 )
						{
							if( sealSkill )
							{
								state = 1;
							}
							else if( paralysis )
							{
								state = 2;
							}
						}
						else if( state == 1 )
						{
							if( paralysis )
							{
								state = 2;
							}
							else if( poison )
							{
								state = 0;
							}
						}
						else if( state == 2 )
						{
							if( poison )
							{
								state = 0;
							}
							else if( sealSkill )
							{
								state = 1;
							}
						}

						img.sprite = statusAilmentSprites[state];

						changed = false;
					}
				}
			}

			float t = 0.0f;
			// Alpha over the cycle: elapse 0.25 gives 0.5 while fading in, 0.5 to 1.5 leaves the
			// alpha as it is, and 1.75 gives 0.5 while fading out.
			elapse += delta;
			
			if( elapse <= 0.5f )
			{
				t = elapse / 0.5f;
				t = Mathf.Clamp01( t );
				col.a = 1.0f * t;
			}
			else if( elapse <= 1.5f )
			{
				// 待機中
			}
			else
			{
				t = ( elapse - 1.5f ) / 0.5f;
				t = Mathf.Clamp01( t );
				col.a = 1.0f - t;
			}
			
			img.color = col;

			if( elapse > 2.0f && state > -1 )
			{
				// Subtracting 2 keeps the overshoot, so a cycle ending at 2.1 starts the next one
				// at 0.1. With state -1 elapse keeps growing instead, the alpha reaches 0, and the
				// early return above ends further updates.
				elapse -= 2.0f;
				changed = true;
			}
		}

		private List<DamageText> displayDamageTexts = new List<DamageText>();
		private List<DamageText> removeDamageTexts = new List<DamageText>();

		/// <summary>
		/// 数字の上下演出を更新する
		/// </summary>
		/// <param name="delta"></param>
		public void UpdateDmageText( float delta )
		{
			// Same two-pass removal as UpdateTrails, with IsFinishedPopup deciding when a number
			// goes back to DamageTextPool.
			removeDamageTexts.Clear();
			for( int i=0; i<displayDamageTexts.Count; i++ )
			{
				DamageText damage = displayDamageTexts[i];
				damage.UpdateFrame( delta );

				if( damage.IsFinishedPopup() )
				{
					removeDamageTexts.Add( damage );
				}
			}

			for( int i=0; i<removeDamageTexts.Count; i++ )
			{
				DamageText damage = removeDamageTexts[i];
				displayDamageTexts.Remove( damage );
				DamageTextPool.Instance.Push( damage.gameObject );
			}
		}

		/// <summary>
		/// 自動バトルモードの画像を変更する
		/// </summary>
		/// <param name="auto">オンにするかどうか</param>
		public void ChangeAutoBattleMode( bool auto )
		{
			if( auto ){
				autoBattleMode[0].enabled = false;
				autoBattleMode[1].enabled = true;
			}else{
				autoBattleMode[0].enabled = true;
				autoBattleMode[1].enabled = false;
			}
		}

		/// <summary>
		/// バトルスピードの画像を変更する
		/// </summary>
		/// <param name="fast">オンにするかどうか</param>
		public void ChangeBattleSpeedState( bool fast )
		{
			if( fast ){
				battleSpeedState[0].enabled = false;
				battleSpeedState[1].enabled = true;
			}else{
				battleSpeedState[0].enabled = true;
				battleSpeedState[1].enabled = false;
			}
		}

		/// <summary>
		/// 画面上に表示しているドロップアイテムの個数を表示する
		/// </summary>
		/// <param name="num">表示する数</param>
		public void SetDropItemNum( int num )
		{
			dropItemText.text = num.ToString();
		}

		/// <summary>
		/// 画面上に表示しているコインを表示する
		/// </summary>
		/// <param name="coin">表示する数</param>
		public void SetCoin( int coin )
		{
			coinText.text = coin.ToString();
		}

		/// <summary>
		/// 数字ポップアップを表示する
		/// </summary>
		/// <param name="damage">表示するダメージ</param>
		/// <param name="parent">表示位置の親</param>
		/// <param name="type">表示する数字の種類</param>
		public void PopupDamage( int damage, Transform parent, PopUpType type = PopUpType.Damage )
		{
			// Key 0 matches the key PoolDamageText registers the prefab under.
			DamageText d = DamageTextPool.Instance.Pop( 0 );
			d.gameObject.transform.SetParent( parent );
			// Init runs after reparenting, so its zeroed anchored position is relative to the new
			// parent.
			d.Init( damage, type );

			displayDamageTexts.Add( d );
		}

		/// <summary>
		/// プレイヤーのダメージ表示を行う
		/// </summary>
		/// <param name="damage"></param>
		public void PopupDamagePlayer( int damage )
		{
			PopupDamage( damage, playerDamageRoot, PopUpType.Damage );
		}

		/// <summary>
		/// プレイヤーのHP回復を表示する
		/// </summary>
		/// <param name="healHp"></param>
		public void PopupHealHpPlayer( int healHp )
		{
			PopupDamage( healHp, playerDamageRoot, PopUpType.HealHp );
		}
		
		/// <summary>
		/// プレイヤーのBP回復を表示する
		/// </summary>
		/// <param name="healBp"></param>
		public void PopupHealBpPlayer( int healBp )
		{
			PopupDamage( healBp, playerDamageRoot, PopUpType.HealBp );
		}

		/// <summary>
		/// モンスターのダメージ表示を行う
		/// </summary>
		/// <param name="damage"></param>
		public void PopupDamageMonster( int damage )
		{
			PopupDamage( damage, monsterDamageRoot, PopUpType.Damage );
		}

		/// <summary>
		/// エネミーのHP回復を表示する
		/// </summary>
		/// <param name="healHp"></param>
		public void PopupHealHpMonster( int healHp )
		{
			PopupDamage( healHp, monsterDamageRoot, PopUpType.HealHp );
		}
		
		/// <summary>
		/// エネミーのBP回復を表示する
		/// </summary>
		/// <param name="healBp"></param>
		public void PopupHealBpMonster( int healBp )
		{
			PopupDamage( healBp, monsterDamageRoot, PopUpType.HealBp );
		}

		/// <summary>
		/// プレイヤーのレベルを設定する
		/// </summary>
		/// <param name="level"></param>
		public void SetPlayerLevel( int level )
		{
			playerLevelText.text = "Lv." + level;
		}

		/// <summary>
		/// プレイヤーの名前を設定する
		/// </summary>
		/// <param name="name"></param>
		public void SetPlayerName( string name )
		{
			playerNameText.text = name;
		}

		/// <summary>
		/// モンスターのレベルを設定する
		/// </summary>
		/// <param name="level"></param>
		public void SetMonsterLevel( int level )
		{
			monsterLevelText.text = "Lv." + level;
		}

		/// <summary>
		/// モンスターの名前を設定する
		/// </summary>
		/// <param name="name"></param>
		public void SetMonsterName( string name )
		{
			monsterNameText.text = name;
		}

		/// <summary>
		/// すべてのボタンのブロック処理を有効にする
		/// </summary>
		/// <param name="enable"></param>
		public void EnableButtonBlockAll( bool enable )
		{
			// GetHashCode on an enum yields its underlying value, so this reads buttonBlocks[0].
			buttonBlocks[ButtonBlock.All.GetHashCode()].enabled = enable;
		}

		/// <summary>
		/// メニュー（戦闘開始・戻る）のブロック処理を有効にする
		/// </summary>
		/// <param name="enable"></param>
		public void EnableButtonBlockMenu( bool enable )
		{
			buttonBlocks[ButtonBlock.Menu.GetHashCode()].enabled = enable;
		}
		
		/// <summary>
		/// バトル速度ボタンのブロック処理を有効にする
		/// </summary>
		/// <param name="enable"></param>
		public void EnableButtonBlockBattleSpeed( bool enable )
		{
			buttonBlocks[ButtonBlock.BattleSpeed.GetHashCode()].enabled = enable;
		}
		
		/// <summary>
		/// オートバトルボタンのブロック処理を有効にする
		/// </summary>
		/// <param name="enable"></param>
		public void EnableButtonBlockBattleAuto( bool enable )
		{
			buttonBlocks[ButtonBlock.BattleAuto.GetHashCode()].enabled = enable;
		}

		/// <summary>
		/// 攻撃ボタンのブロック処理を有効にする
		/// </summary>
		/// <param name="enable"></param>
		/// <param name="buttonIndex">武器ボタン番号</param>
		public void EnableButtonBlockWeapon( bool enable, int buttonIndex )
		{
			// Offsets from Weapon00, which is 4: buttonIndex 2 gives index 6, the Weapon02
			// blocker, so buttonIndex has to stay within 0 to 4.
			int index = ButtonBlock.Weapon00.GetHashCode() + buttonIndex;
			buttonBlocks[index].enabled = enable;
		}

		/// <summary>
		/// 下層にあるものにタッチされないようにするマスクを表示する
		/// </summary>
		/// <param name="enable"></param>
		public void EnableTutorialRectMask( bool enable )
		{
			// Only toggles the mask object; its rectangle comes from SetTutorialRectMask.
			mask.gameObject.SetActive( enable );
		}

		/// <summary>
		/// 指定領域だけを下層のボタンにタッチできるようにするマスクを設定する
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="w"></param>
		/// <param name="h"></param>
		public void SetTutorialRectMask( int x, int y, int w, int h )
		{
			mask.SetRect( x, y, w, h );
		}

		public void EnableTutorialDialog( bool enable )
		{
			// Only toggles the dialog's active state; OpenDialogRoutine does not activate it,
			// unlike OpenTipsDialogRoutine.
			tutorialDialog.gameObject.SetActive( enable );
		}

		/// <summary>
		/// メッセージダイアログを表示する
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="type">表示するボタンの種類</param>
		/// <param name="size">表示する領域の大きさ</param>
		/// <param name="offsetPosition">表示座標の空ズ</param>
		/// <param name="onClose">ボタンを押したときのイベント</param>
		public IEnumerator OpenDialogRoutine(
			string message, DialogPanel.Type type = DialogPanel.Type.OK, 
			DialogPanel.Size size = DialogPanel.Size.Normal, 
			Vector3? offsetPosition = null, System.Action<bool> onClose = null )
		{
			yield return null;

			// A null offsetPosition becomes Vector3.zero.
			Vector3 offset = !offsetPosition.HasValue ? Vector3.zero : offsetPosition.Value;
			// Yielding the dialog's routine makes the caller's coroutine continue only after that
			// routine finishes.
			yield return tutorialDialog.OpenRoutine( message, offset, type, size, onClose );
		}

		/// <summary>
		/// ダイアログを閉じる
		/// </summary>
		public void CloseDialogRoutine()
		{
			// Closes by invoking the dialog's OK handler, as if its OK button were tapped.
			tutorialDialog.OnTapButtonOK();
		}

		/// <summary>
		/// ダイアログのメッセージを設定する
		/// </summary>
		/// <param name="message">メッセージ</param>
		public void SetDialogMessage( string message )
		{
			tutorialDialog.SetMessage( message );
		}

		/// <summary>
		/// スクリーン全体を覆うUI画像を表示するかどうか
		/// </summary>
		/// <param name="enable">Enable.</param>
		public void EnableTouchScreen( bool enable )
		{
			tutorialTouchScreen.gameObject.SetActive( enable );
		}

		/// <summary>
		/// スクリーンタッチしたときの処理
		/// </summary>
		public void OnTouchScreen(){
			// A touch does nothing when no handler is set.
			if( OnTouchScreenEvent != null ){
				OnTouchScreenEvent();
			}
		}

		/// <summary>
		/// 通常は表示されないダイアログを表示する
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="type">表示する種類</param>
		/// <param name="size">表示するサイズ</param>
		/// <param name="offsetPosition">表示座標の空ズ</param>
		/// <param name="onClose">ボタンを押したときのイベント</param>
		public IEnumerator OpenTipsDialogRoutine(
			string message, DialogPanel.Type type = DialogPanel.Type.OK, 
			DialogPanel.Size size = DialogPanel.Size.Normal, 
			Vector3? offsetPosition = null, System.Action<bool> onClose = null )
		{
			yield return null;

			Vector3 offset = !offsetPosition.HasValue ? Vector3.zero : offsetPosition.Value;
			
			// The tips dialog is activated here before it is opened.
			tipsDialog.gameObject.SetActive( true );
			yield return tipsDialog.OpenRoutine( message, offset, type, size, onClose );
		}

		/// <summary>
		/// 表示したTipsダイアログを閉じる
		/// </summary>
		public void CloseTipsDialogRoutine()
		{
			tipsDialog.OnTapButtonOK();
		}

		/// <summary>
		/// スキル名を表示する
		/// </summary>
		/// <param name="skillId"></param>
		public void DisplaySkillName(int skillId)
		{
			// Adding and advancing skill names are both handed to SkillNameDisplay.
			skillNmaeDisplay.AddSkillName( skillId );
		}

		/// <summary>
		/// 表示中のスキル名を更新
		/// </summary>
		/// <param name="delta"></param>
		public void UpdateSkillNames( float delta )
		{
			skillNmaeDisplay.UpdateSkillNames( delta );
		}
	}
}
