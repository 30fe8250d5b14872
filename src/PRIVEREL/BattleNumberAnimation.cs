/*
 * Shows a "Battle N" caption and plays its display animation. Play(num) writes the number into the
 * text, then runs the parameterless Play as a nested coroutine, which starts the
 * BattleNumberDisplay state and waits on it.
 */
using System.Collections;
using CalviVio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// バトル回数演出
	/// </summary>
	[RequireComponent(typeof(Animator)) ]
	public class BattleNumberAnimation : MonoBehaviour {
		[SerializeField]
		private Animator anim;
		[SerializeField]
		private Text textNumber;

		void Awake () {		
			if( anim == null ){
				anim = GetComponent<Animator>();
			}
		}

		/// <summary>
		/// 表示するバトル回数を設定する
		/// </summary>
		public void SetNubmer( int num )
		{
			// For example, num 3 gives "Battle 3".
			textNumber.text = "Battle " + num;
		}

		/// <summary>
		/// 指定の回数で演出を再生
		/// </summary>
		/// <returns>The play.</returns>
		public IEnumerator Play( int num ){
			gameObject.SetActive( true );

			SetNubmer( num );

			// Yielding the started coroutine makes the caller wait until the animation wait
			// completes.
			yield return StartCoroutine( Play() );
		}

		/// <summary>
		/// 現在のテキスト情報で演出を再生
		/// </summary>
		/// <returns>The play.</returns>
		public IEnumerator Play(){
			gameObject.SetActive( true );
			anim.Play( "BattleNumberDisplay" );

			yield return null;

			yield return new WaitForAnimation( anim, 0 );
		}
	}
}
