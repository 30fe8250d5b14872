/*
 * Drives the dungeon result main panel from inspector values. After a one-second wait, it passes
 * the experience, coin and medal ranges to the panel with area 1, dungeon 1 and Normal difficulty.
 * It then waits another second and runs the panel's animation.
 */
using System.Collections;
using CalviVio;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace PRIVEREL
{
	public class SceneEditDungeoResultMainUI : MonoBehaviour
	{
		public int totalPlayerExperienceFrom;
		public int totalPlayerExperienceTo;
		public int totalJobExperienceFrom;
		public int totalJobExperienceTo;
		public int coinCountFrom;
		public int coinCountTo;
		public int medalCountFrom;
		public int medalCountTo;

		private IEnumerator Start()
		{
			yield return(new WaitForSeconds(1f));
			
			// Area and dungeon are fixed at 1, so the clear stars follow the saved status of that
			// dungeon.
			SingletonMonoBehaviour<DungeonResultMainPanel>.Instance.SetParameter(1, 1, Difficulty.Normal, totalPlayerExperienceFrom, totalPlayerExperienceTo, totalJobExperienceFrom, totalJobExperienceTo, coinCountFrom, coinCountTo, medalCountFrom, medalCountTo);
			
			yield return(new WaitForSeconds(1f));

			//結果メインパネル
			yield return(StartCoroutine(SingletonMonoBehaviour<DungeonResultMainPanel>.Instance.AnimationRoutine()));	
		}

		public void Update()
		{

		}
	}
}
