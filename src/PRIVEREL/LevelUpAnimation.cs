using System.Collections;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// The level-up display after a won battle: shown with its sound while the "LevelUp" state
	/// plays, then hidden.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class LevelUpAnimation : MonoBehaviour
	{
		[SerializeField]
		private Animator anim;

		public IEnumerator PlayLevelUp()
		{
			gameObject.SetActive(true);
			if (anim == null)
			{
				anim = GetComponent<Animator>();
			}
			SoundManager.PlaySe(SeId.SE11_LevelUp);
			anim.Play("LevelUp");

			yield return null;

			yield return new WaitForAnimation(anim, 0);
			gameObject.SetActive(false);
		}
	}
}
