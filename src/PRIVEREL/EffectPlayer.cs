using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// One effect instance (such as the hit flash): Play starts its animation; it reports finished
	/// when the animation has played to its end, and EffectManager then takes it back.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class EffectPlayer : MonoBehaviour
	{
		public static readonly string PlayStateName = "play";

		[SerializeField]
		private Animator anim;

		private bool playing;

		public bool IsFinished
		{
			get { return playing && anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f; }
		}

		public void Play()
		{
			if (anim == null)
			{
				anim = GetComponent<Animator>();
			}
			gameObject.SetActive(true);
			anim.Play(PlayStateName, 0, 0.0f);
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
