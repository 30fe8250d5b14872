/*
 * Shows or hides the progress animation by switching the Animator's GameObject active or inactive.
 */
using UnityEngine;

namespace PRIVEREL
{
	public class ProgressAnime : MonoBehaviour
	{
		[SerializeField]
		private Animator _animator;

		public void Activate()
		{
			_animator.gameObject.SetActive( true );
		}

		public void DeActivate()
		{
			_animator.gameObject.SetActive( false );
		}

	}
}
