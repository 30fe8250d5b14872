/*
 * Picks one FadeAnime from an inspector list by id, activates only that one and runs its fade in
 * or out. SetFadeAnime must be called before a fade routine, because both routines use the
 * selected fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIVEREL
{
	public class FadeController : MonoBehaviour
	{
		[SerializeField]
		private List<FadeAnime> _fadeAnimations = new List<FadeAnime>();

		private FadeAnime _fadeAnime;

		private void AwakeSingleton()
		{
			Object.DontDestroyOnLoad(this);
		}

		public void SetFadeAnime(FadeId fadeId)
		{
			_fadeAnime = _fadeAnimations.Find((FadeAnime x) => x.fadeId == fadeId);
			// With no match, _fadeAnime becomes null and the active state of every fade is left
			// unchanged.
			if (_fadeAnime != null)
			{
				_fadeAnimations.ForEach(delegate(FadeAnime x)
				{
					x.gameObject.SetActive(false);
				});
				_fadeAnime.gameObject.SetActive(true);
			}
		}

		public void SetFadeAnime(string fadeIdString)
		{
			// Lowercasing makes "White" and "WHITE" both match. Any unknown string falls back to
			// Black.
			fadeIdString = fadeIdString.ToLower();
			FadeId fadeId = FadeId.Black;
			switch (fadeIdString)
			{
			case "black":
				fadeId = FadeId.Black;
				break;
			case "white":
				fadeId = FadeId.White;
				break;
			case "encount":
				fadeId = FadeId.Encount;
				break;
			}
			SetFadeAnime(fadeId);
		}

		public IEnumerator FadeOutRoutine(float speed = 1f)
		{
			yield return StartCoroutine(_fadeAnime.FadeOutRoutine(speed));
		}

		public IEnumerator FadeInRoutine(float speed = 1f)
		{
			yield return StartCoroutine(_fadeAnime.FadeInRoutine(speed));
		}
	}
}
