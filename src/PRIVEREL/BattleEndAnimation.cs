/*
 * Plays the end-of-battle animation on this object's Animator. Each coroutine activates the
 * object, shows either the win group or the lose group, starts one named Animator state, and then
 * yields a WaitForAnimation on layer 0, so the caller resumes only after that wait ends. The three
 * win coroutines differ only in the state they play.
 */
using System.Collections;
using CalviVio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// バトル終了演出
	/// </summary>
	[RequireComponent(typeof(Animator)) ]
	public class BattleEndAnimation : MonoBehaviour {
		/// <summary>
		/// Filled from the required Animator in Awake when it is left unassigned in the inspector.
		/// </summary>
		[SerializeField]
		private Animator anim;
		[SerializeField]
		private GameObject winRoot;
		[SerializeField]
		private GameObject loseRoot;

		void Awake () {		
			if( anim == null ){
				anim = GetComponent<Animator>();
			}
		}

		public IEnumerator PlayWin00(){
			gameObject.SetActive( true );
			winRoot.SetActive(true);
			loseRoot.SetActive(false);

			// One frame passes after the roots are toggled and before the state is started.
			yield return null;
			
			anim.Play( "BattleEndWin00" );

			// One more frame passes between Play and the wait, so the Animator has moved into the
			// new state before WaitForAnimation looks at it.
			yield return null;

			yield return new WaitForAnimation( anim, 0 );
		}

		public IEnumerator PlayWin01(){
			gameObject.SetActive( true );
			winRoot.SetActive(true);
			loseRoot.SetActive(false);

			yield return null;

			anim.Play( "BattleEndWin01" );

			yield return null;

			yield return new WaitForAnimation( anim, 0 );
		}

		public IEnumerator PlayWin02(){
			gameObject.SetActive( true );
			winRoot.SetActive(true);
			loseRoot.SetActive(false);

			yield return null;

			anim.Play( "BattleEndWin02" );

			yield return null;

			yield return new WaitForAnimation( anim, 0 );
		}

		public IEnumerator PlayLose(){
			gameObject.SetActive( true );
			winRoot.SetActive(false);
			loseRoot.SetActive(true);

			// Unlike the win coroutines, this one calls Play in the same frame as the roots are
			// toggled.
			anim.Play( "BattleEndLose" );

			yield return null;

			yield return new WaitForAnimation( anim, 0 );
		}
	}
}
