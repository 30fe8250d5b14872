/*
 * Wraps an Animator for an indexed adventure-scene prop, with a coroutine that plays one state and
 * waits until it finishes.
 */
using System.Collections;
using UnityEngine;

namespace PRIVEREL
{
    public class AdventureObject : MonoBehaviour
    {
        [SerializeField]
        private Animator _animator;

        private int _index;

        public Animator animator { get { return _animator; } }

        public int index { get { return _index; } }

        public void Setup(int idx)
        {
            _index = idx;
        }

        public IEnumerator PlayAnimationRoutine(string animationName)
        {
            _animator.Play(animationName);
            // Waits one frame so that Animator.Play has switched states before the wait checks the
            // animation.
            yield return null;
            yield return new CalviVio.WaitForAnimation(_animator);
        }
    }
}
