/*
 * Singleton that selects a FadeAnime by id from an inspector list and runs its fade in, fade out
 * or visible routine. Unlike FadeController, selecting a fade does not change which fade objects
 * are active. A fade must be selected before any routine is started.
 */
using System.Collections;
using System.Collections.Generic;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	public class FadeManager : SingletonMonoBehaviour<FadeManager>
	{
		[SerializeField]
		private List<FadeAnime> fadeAnimations = new List<FadeAnime>();

		private FadeAnime fadeAnime;

		private void AwakeSingleton()
		{
			Object.DontDestroyOnLoad(this);
		}

		public void SetFadeAnime(FadeId fadeId)
		{
			// With no match, fadeAnime becomes null.
			fadeAnime = fadeAnimations.Find((FadeAnime x) => x.fadeId == fadeId);
		}

		public void SetFadeAnime(string fadeIdString)
		{
			// Matching ignores case, and any unknown string falls back to Black.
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

		public IEnumerator FadeOut(float speed = 1f)
		{
			yield return StartCoroutine(fadeAnime.FadeOutRoutine(speed));
		}

		public IEnumerator FadeIn(float speed = 1f)
		{
			yield return StartCoroutine(fadeAnime.FadeInRoutine(speed));
		}

		public IEnumerator visible()
		{
			yield return StartCoroutine(fadeAnime.VisibleRoutine());
		}
	}
}
