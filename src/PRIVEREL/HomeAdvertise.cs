/*
 * Controls the home ad button for action point recovery and computes the gold for the clear-reward
 * ad. The button is visible only after the current time passes recoveryAdvertiseTime in the game
 * data. WatchVideo moves that time 90 minutes ahead and hides the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using CalviVio;
using System;

namespace PRIVEREL
{
	public class HomeAdvertise : MonoBehaviour
	{
		public void checkAdvertiseTime()
		{
			DateTime nowtime = DateTime.Now;
			// The time is written with ToString and read back with Parse, both using the current
			// culture.
			DateTime recoverytime = DateTime.Parse (Singleton<GameDataManager>.Instance.GameData.recoveryAdvertiseTime);

			if (nowtime > recoverytime) {
				gameObject.SetActive (true);
			} 
			else
			{
				gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// AP回復広告消化処理
		/// </summary>
		public IEnumerator WatchVideo()
		{
			Singleton<GameDataManager>.Instance.GameData.recoveryAdvertiseTime = DateTime.Now.AddMinutes (90).ToString();

			gameObject.SetActive (false);

			yield return (0);

		}

		/// <summary>
		/// クリア報酬広告消化処理
		/// </summary>
		public IEnumerator getMoneyAdvertise()
		{
			yield return (0);

		}

		/// <summary>
		/// クリア報酬広告消化処理
		/// </summary>
		/// <returns>クリア広告処理による入手ゴールド数</returns>
		public int returnGetMoneyAdvertise()
		{
			int recoveryGold = 0;

			int chapter = 0;

			//エリアのクリア状況で報酬変更
			for (int i = 1; i <= 6; i++) {

				// Counts areas 1 to 6 whose dungeon 5 is cleared on Normal, stopping at the first
				// that is not. For example, areas 1 to 3 cleared gives chapter 3 and 6000 gold.
				if(GameDataQuest.GetQuestStatus(i, 5, Difficulty.Normal) == QuestStatus.Cleared)
				{
					chapter++;
				}
				else{
					break;
				}
			}

			switch (chapter) {

			case 1:
				recoveryGold = 3000;
				break;

			case 2:
				recoveryGold = 4000;
				break;

			case 3:
				recoveryGold = 6000;
				break;

			case 4:
				recoveryGold = 12000;
				break;

			case 5:
				recoveryGold = 20000;
				break;

			case 6:
				recoveryGold = 35000;
				break;

			default:
				recoveryGold = 2000;
				break;
			}

			return recoveryGold;
		}
	}
}
