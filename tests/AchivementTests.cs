/*
 * Runs the achievement scene end to end through TestGame. Each test boots to the title and sets
 * save data through the game's static data classes, such as GameDataAchivement, GameDataJob and
 * GameDataManager. It then opens the scene with SceneChanger and reads the rows back from the
 * scene objects. The data must be set before OpenList, because the asserts expect rows that
 * already reflect it. The claim test also boots to the title a second time, so its last asserts
 * check values that come back after that boot.
 */
using System.Collections.Generic;
using System.Linq;
using CalviVio;
using PRIVEREL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class AchivementTests
	{
		/// <summary>
		/// Changes to the Achivement scene and returns its rows in their shown (sibling) order.
		/// </summary>
		private static List<AchivementEmploy> OpenList(TestGame game)
		{
			SceneChanger.Instance.ChangeRequest(SceneId.Achivement, FadeId.Black, true, true, true);
			// The rows are read as soon as this returns, so the wait needs the changer to be idle
			// as well as the scene to be loaded.
			game.RunUntil(() => TestGame.IsLoaded("AchivementMain") && !TestGame.SceneChangerIsBusy());
			return Rows();
		}

		private static List<AchivementEmploy> Rows()
		{
			// The rows are the children of the list's first child. Inactive ones are dropped, so
			// hidden ranks and locked jobs take no index, and rows[i] is the i-th row the player
			// sees.
			Transform content = Object.FindObjectOfType<AchivementEmployList>().transform.GetChild(0);
			return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).gameObject).Where(x => x.activeSelf).Select(x => x.GetComponent<AchivementEmploy>()).ToList();
		}

		private static string Texts(AchivementEmploy row)
		{
			// Joins every Text under the row with "|" in hierarchy order. A claimable or claimed
			// row gives three parts; a row in progress also shows its count, as in "1 / 3".
			return string.Join("|", row.gameObject.GetComponentsInChildren<Text>().Select(x => x.text));
		}

		private static GameData Data
		{
			get { return Singleton<GameDataManager>.Instance.GameData; }
		}

		[Fact]
		public void ListShowsProgressWithClaimableRowsFirstThenInProgressThenClaimed()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				// Index 8 stands for id 9, because ids map to index id - 1 (the claim test waits
				// on [id - 1]). That is the knife row, which the asserts expect to be shown last,
				// as claimed.
				GameDataAchivement._setAchivementClear(8, true);
				List<AchivementEmploy> rows = OpenList(game);

				// Starting weapons meet the sword and axe rows; the claimed knife row goes last and
				// reveals its next rank; ranks after unclaimed ones and locked jobs stay hidden.
				Assert.Equal(new[] { 11, 12, 1, 3, 4, 5, 6, 8, 10, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 25, 9 }, rows.Select(x => x.AchivementID));
				Assert.Equal("剣を1種類入手|ゴールド : 500|達成！", Texts(rows[0]));
				// rows[8] is id 10 in the expected order. It is the knife row's next rank, in
				// progress at 1 / 3.
				Assert.Equal("ナイフを3種類入手|メダル : 2|1 / 3|進行中", Texts(rows[8]));
				Assert.Equal("ナイフを1種類入手|ゴールド : 500|受取済み", Texts(rows[20]));
			}
		}

		[Fact]
		public void ClaimPaysMoneyOrMedalsAndBothSurviveARestart()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				GameDataJob.GetJobStatus(Job.Dancer).opened = true;
				OpenList(game);
				// Id 23 is a Dancer row, so the job is opened first or the row would not be found.
				// Each claim clicks the row's button and runs until that id's clear flag is set.
				// It then closes the result dialog with OK before the next claim.
				foreach (int id in new[] { 9, 23 })
				{
					Rows().First(x => x.AchivementID == id).AchivementEmployButton.OnPointerClick(new PointerEventData(EventSystem.current));
					game.RunUntil(() => GameDataAchivement._getAchivementClear()[id - 1]);
					Object.FindObjectOfType<DialogPanel>().OnTapButtonOK();
				}
				Assert.Contains(Object.FindObjectsOfType<Text>(), x => x.text == "メダル×3を受け取りました");
				Assert.Equal(new[] { 9, 23 }, Rows().Skip(Rows().Count - 2).Select(x => x.AchivementID));

				// Booting again before the asserts makes them check values that come back after
				// the reboot. Flag index 8 is id 9 and index 22 is id 23.
				game.BootToTitle();
				Assert.Equal(1000, Data.money);
				Assert.Equal(3, Data.medal);
				Assert.True(Data.AchivementProgresses.AchivementClear[8] && Data.AchivementProgresses.AchivementClear[22]);
			}
		}

		[Fact]
		public void EachKindCountsItsOwnProgressAndJobRowsShowOnceTheJobIsOpen()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				GameDataManager manager = Singleton<GameDataManager>.Instance;
				GameDataQuest.SetQuestProgress(1, 1, Difficulty.Normal, QuestStatus.Cleared);
				GameDataQuest.SetQuestProgress(1, 2, Difficulty.Normal, QuestStatus.Cleared);
				GameDataQuest.SetQuestProgress(1, 1, Difficulty.Hard, QuestStatus.Cleared);
				for (int i = 0; i < 10; i++)
				{
					GameDataAchivement._achivementMonsterCrushAdd();
					// With i from 0 to 9, two throws use the "Player" tag and eight use "Enemy".
					// Difficulty.Normal + i % 3 cycles through three difficulties from Normal,
					// giving counts of 4, 3 and 3.
					GameDataAchivement._achivementThrowAdd(i < 2 ? "Player" : "Enemy", 2);
					GameDataAchivement.AchivementStageClearNumAdd(Difficulty.Normal + i % 3);
				}
				manager.IncreaceMoney(2500);
				manager.AddWeaponData(2, 1);
				manager.AddWeaponData(1, 1);
				manager.AddArmorData(1, 1);
				GameDataAchivement._achivementWeaponLevel9(MasterDataWeapon.Instance.GetWeaponData(24));
				GameDataAchivement._achivementArmorLevel9();
				GameDataAchivement._achivementItemUpgrade();
				GameDataAchivement._achivementEvolutionAdd();
				GameDataJob.GetJobStatus(Job.Dancer).opened = true;
				GameDataJob.IncreaseJobExperience(1000);

				// id:progress, "!" when claimable; -1 is a done-or-not kind.
				Assert.Equal("1:2! 3:1! 4:0 5:10! 6:10! 8:2500 9:2! 11:1! 12:1! 13:1! 14:0 15:1! 16:0 17:1! 18:1 19:1! 20:0 21:0 22:2 23:-1! 25:5! 26:1",
					string.Join(" ", OpenList(game).OrderBy(x => x.AchivementID).Select(x => x.AchivementID + ":" + x.AchivementProgress() + (x.AchivementButtonDisp ? "!" : ""))));
			}
		}

		[Fact]
		public void HomeBadgeCountsMetAchievementsNotYetClaimed()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				GameDataAchivement._setAchivementClear(8, true);
				HomeTests.GoHome(game);
				// Sword and axe are met by the starting weapons; the knife is claimed.
				Assert.Equal("2", Object.FindObjectOfType<HomeAchivementButton>().transform.Find("HomeAchivemenetText").GetComponent<Text>().text);
			}
		}

		[Fact]
		public void BackReturnsHome()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				OpenList(game);
				// Going back must both load the home scene and unload the achievement scene.
				Object.FindObjectOfType<SceneAchivement>().OnTapButtonTopMenu();
				game.RunUntil(() => TestGame.IsLoaded("HomeMain") && !TestGame.SceneChangerIsBusy());
				Assert.False(TestGame.IsLoaded("AchivementMain"));
			}
		}
	}
}
