/*
 * Plays the battle-start animation once: the coroutine activates the object, starts the
 * BattleStart Animator state, lets one frame pass and then waits on layer 0 through
 * WaitForAnimation.
 */
using System.Collections;
using CalviVio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// バトル開始演出
	/// </summary>
	[RequireComponent(typeof(Animator)) ]
	public class BattleStartAnimation : MonoBehaviour {
		[SerializeField]
		private Animator anim;

		void Awake () {		
			if( anim == null ){
				anim = GetComponent<Animator>();
			}
		}

		/// <summary>
		/// 演出を再生
		/// </summary>
		public IEnumerator Play( ){
			gameObject.SetActive( true );
			anim.Play( "BattleStart" );

			yield return null;

			yield return new WaitForAnimation( anim, 0 );
		}
	}
}
