/*
 * Drives one pooled damage or heal number. Init resets its timer, position, scale and colour for
 * reuse. UpdateFrame, called each frame by its owner, raises the number 32 units over half a
 * second and lowers it again over the next half. IsFinishedPopup reports when that one-second run
 * is over, so the owner can return the number to the pool.
 */
using CalviVio;
using UnityEngine;
using UnityEngine.UI;
using PRIVEREL;

namespace PRIVEREL
{
	/// <summary>
	/// ダメージ演出を管理するスクリプト
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class DamageText : MonoBehaviour {

		[SerializeField]
		private Text damageText;

		private RectTransform rectTrans;

		private float elapse;
		private PopUpType popUpType;

		/// <summary>
		/// 表示の初期化をする
		/// </summary>
		/// <param name="damage"></param>
		public void Init( int damage, PopUpType type = PopUpType.Damage )
		{
			// Looked up lazily in Init; UpdateFrame relies on Init having run first.
			if( rectTrans == null ){
				rectTrans = GetComponent<RectTransform>();
			}

			elapse = 0.0f;
			rectTrans.anchoredPosition = Vector2.zero;
			rectTrans.localScale = Vector2.one;
			popUpType = type;
			SetDamageText( damage );
		}

		/// <summary>
		/// テキスト表示を更新する
		/// </summary>
		/// <param name="damage"></param>
		public void SetDamageText( int damage )
		{
			// Kinds without a case keep the previous colour.
			switch( popUpType )
			{
			case PopUpType.Damage: SetTextColor( Color.white ); break;
			case PopUpType.HealHp: SetTextColor( Color.green ); break;
			case PopUpType.HealBp: SetTextColor( Color.blue ); break;
			}
			
			// Shows the magnitude only: -25 and 25 both show "25".
			int val = Mathf.Abs( damage );
			damageText.text = val.ToString();
		}

		/// <summary>
		/// 毎フレーム呼ばれる更新
		/// </summary>
		/// <param name="delta"></param>
		public void UpdateFrame( float delta )
		{
			elapse += delta;
			
			Vector2 pos = rectTrans.anchoredPosition;
			float t = 0.0f;

			// At elapse 0.25, t is 0.5 on the way up; at 0.75, t is 0.5 on the way down; past 1.0,
			// t stays 0 and the text rests at y 0.
			if( elapse <= 0.5f ){
				t = (elapse / 0.5f);
			}else if( elapse <= 1.0f ){
				t = ((elapse - 0.5f) / 0.5f);
				t = 1.0f - t;
			}

			t = Mathf.Clamp01( t );
			// With easeInOutCubic the height is 0 at t 0, 16 at t 0.5 and 32 at t 1.
			pos.y = uTools.EaseManager.EasingFromType( 0.0f, 32.0f, t, uTools.EaseType.easeInOutCubic );
			rectTrans.anchoredPosition = pos; 
		}

		/// <summary>
		/// 数字演出が終わったかどうかを判定する
		/// </summary>
		/// <returns></returns>
		public bool IsFinishedPopup()
		{
			return ( elapse > 1.0f );
		}

		public void SetTextColor( Color col )
		{
			damageText.color = col;
		}
	}
}
