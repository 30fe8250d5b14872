/*
 * Plays one fade's animator states, "fadein", "fadeout" or "visible", and waits until each
 * finishes. fadeId lets controllers pick this fade out of a list.
 */
using System.Collections;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	public class FadeAnime : MonoBehaviour
	{
		[SerializeField]
		private FadeId _fadeId;

		[SerializeField]
		private Animator _animator;

		public FadeId fadeId
		{
			get
			{
				return _fadeId;
			}
		}

		private void Awake()
		{
		}

		public IEnumerator FadeInRoutine(float speed = 1f)
		{
			// Speed scales playback, so 2 halves the duration. It stays set on the animator for
			// later states, including "visible".
			_animator.speed = speed;
			_animator.Play("fadein");
			// Yields one frame so Play takes effect before waiting on the animator.
			yield return 0;
			yield return new WaitForAnimation(_animator, 0);
		}

		public IEnumerator FadeOutRoutine(float speed = 1f)
		{
			_animator.speed = speed;
			_animator.Play("fadeout");
			yield return 0;
			yield return new WaitForAnimation(_animator, 0);
		}

		public IEnumerator VisibleRoutine()
		{
			_animator.Play("visible");
			yield return 0;
			yield return new WaitForAnimation(_animator, 0);
		}
	}
}
