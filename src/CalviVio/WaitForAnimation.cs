using UnityEngine;

namespace CalviVio
{
	/// <summary>
	/// Waits until the current state of the animator's layer has played to its end.
	/// </summary>
	public class WaitForAnimation : CustomYieldInstruction
	{
		private readonly Animator _animator;
		private readonly int _layer;

		public WaitForAnimation(Animator animator, int layer = 0)
		{
			_animator = animator;
			_layer = layer;
		}

		public override bool keepWaiting
		{
			get
			{
				return _animator.GetCurrentAnimatorStateInfo(_layer).normalizedTime < 1f;
			}
		}
	}
}
