/*
 * Singleton that owns the loading-progress animation. It survives scene loads and starts hidden.
 * Each routine toggles the animation as needed, then yields once so callers can wait on it as a
 * coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
	public class Progress : SingletonMonoBehaviour<Progress>
	{
		[SerializeField]
		private ProgressAnime _progress;

		public void AwakeSingleton()
		{
			DontDestroyOnLoad( gameObject );
			_progress.DeActivate();
		}

		public IEnumerator CheckLoadAnimeRoutine()
		{
			yield return 0 ;
			yield break;
		}

		public IEnumerator ActivateRoutine()
		{
			_progress.Activate();
			yield return 0;
			yield break;
		}

		public IEnumerator DeActivateRoutine()
		{
			_progress.DeActivate();
			yield return 0;
			yield break;
		}
	}
}
