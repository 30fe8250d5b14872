/*
 * Drives the quest flow through the real scenes: the quest screen's area, dungeon and difficulty
 * lists, then the start checks, the story and the dungeon map. QuestPlay boots to the title and
 * sets the tutorial flag before it requests the Quest scene. Each helper waits until its scene is
 * loaded and the SceneChanger is idle, then taps or calls panels by name through one shared
 * GameHost. The tests check which entries are listed, how action points are spent or refilled by
 * the ad, which dialogs stop a start, and that a quest's status only moves forward.
 */
using System.Linq;
using CalviVio;
using Host;
using PRIVEREL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The quest's way through the real scenes: Quest screen, dungeon map, result.
	/// </summary>
	internal static class QuestPlay
	{
		/// <summary>
		/// One GameHost serves every helper here and is also used by the dungeon sample test
		/// through Flick and Position.
		/// </summary>
		public static readonly GameHost Host = new GameHost();

		public static void OpenQuest(TestGame game, bool tutorialFinished = true)
		{
			game.BootToTitle();
			// Set after boot and before the scene request, so the Quest scene starts with the
			// wanted tutorial state.
			GameDataManager.Instance.GameData.tutorialFinished = tutorialFinished;
			SceneChanger.Instance.ChangeRequest(SceneId.Quest, SubSceneId.None);
			WaitScene(game, "QuestMain");
		}

		public static void WaitScene(TestGame game, string scene)
		{
			// A scene can be loaded while the changer is still fading or unloading, so both
			// conditions must hold before the test goes on.
			game.RunUntil(() => TestGame.IsLoaded(scene) && !TestGame.SceneChangerIsBusy());
			// Half a second of engine time lets the new scene's start-up frames run before the
			// next tap.
			EngineRuntime.Run(0.5f);
		}

		/// <summary>
		/// Area 1, dungeon 1, Normal, through its start story (skipped), to the map.
		/// </summary>
		public static void EnterDungeon(TestGame game, bool tutorialFinished = true)
		{
			OpenQuest(game, tutorialFinished);
			Host.Tap("QuestAreaContent");
			Host.Tap("QuestDungeonContent");
			Host.Tap("QuestDifficultyContent");
			WaitScene(game, "AdventureMain");
			// The story is skipped by calling the panel's handler directly, which leads straight
			// to DungeonMain.
			Host.Call("AdventureMainPanel", "OnTapSkipButton");
			WaitScene(game, "DungeonMain");
		}

		/// <summary>
		/// A flick of the finger (dx, dy) on the map, then time to arrive.
		/// </summary>
		public static void Flick(float dx, float dy)
		{
			Host.Drag("MapController", dx, dy);
			// The 1.5 seconds give the unit time to reach its next chip before the position is
			// read.
			EngineRuntime.Run(1.5f);
		}

		public static void Ok()
		{
			Host.Call("DialogPanel", "OnTapButtonOK");
			EngineRuntime.Run(1.5f);
		}

		public static bool Shown(string line)
		{
			return Host.Show().Contains(line);
		}

		public static Vector2 Position()
		{
			// Map chip coordinates, not world units, as recorded in DungeonLog.
			return new Vector2(DungeonLog.Instance.currentChipX, DungeonLog.Instance.currentChipY);
		}
	}

	public class QuestTests
	{
		[Fact]
		public void QuestScreenListsOpenAreasThenDungeonsThenDifficultiesAndGoesBack()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				QuestPlay.OpenQuest(game);
				Assert.Contains("_textAreaName: Forest of Beginnings", QuestPlay.Host.Show());
				Assert.DoesNotContain("_textAreaName: Scorching Volcano", QuestPlay.Host.Show());
				QuestPlay.Host.Tap("QuestAreaContent");
				Assert.Contains("_textDungeonName: Forest Gate", QuestPlay.Host.Show());
				Assert.DoesNotContain("_textDungeonName: Sunlit Path", QuestPlay.Host.Show());
				QuestPlay.Host.Tap("QuestDungeonContent");
				// The three difficulties cost 2, 4 and 12 AP, so entering Normal from the starting
				// 10 leaves 8.
				Assert.Equal(new[] { "2", "4", "12" }, Object.FindObjectsOfType<QuestDifficultyContent>().Select(x => x.actionPointText.text).ToArray());

				// Hard is hidden: its button does not start the quest.
				QuestDifficultyContent hard = QuestDifficultyPanel.Instance.GetQuestDifficultyContent(Difficulty.Hard);
				// Clicked on the Button component itself, because the hidden Hard entry is checked
				// by its handler and not by the host's tap.
				hard.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));
				EngineRuntime.Run(1f);
				// AP still at its starting 10 shows that no quest started.
				Assert.Equal(10, GameDataPlayer.GetActionPoint());

				QuestPlay.Host.Call("QuestDifficultyPanel", "OnTapBack");
				Assert.True(QuestDungeonPanel.Instance.gameObject.activeSelf);
				QuestPlay.Host.Call("QuestDungeonPanel", "OnTapBack");
				Assert.True(QuestAreaPanel.Instance.gameObject.activeSelf);
				// Home is swapped for a recording scene, so leaving the quest screen can be seen
				// through its "start" call.
				RecorderScene.AddToTable("Home");
				QuestPlay.Host.Call("QuestAreaPanel", "OnTapBack");
				game.RunUntil(() => RecorderScene.Calls.Contains("start"));
			}
		}

		[Fact]
		public void StartingSpendsApMarksThePlayAndLoadsTheDungeonThroughItsStory()
		{
			using (TestGame game = new TestGame())
			{
				QuestPlay.EnterDungeon(game);
				// 10 starting AP minus Normal's cost of 2.
				Assert.Equal(8, GameDataPlayer.GetActionPoint());
				Assert.Equal(QuestStatus.Played, GameDataQuest.GetQuestStatus(1, 1, Difficulty.Normal));
				Assert.Equal(DungeonPlayerStatus.Instance.maxHp, DungeonPlayerStatus.Instance.currentHp);
				Assert.Contains("HpText: " + DungeonPlayerStatus.Instance.maxHp + " / " + DungeonPlayerStatus.Instance.maxHp, QuestPlay.Host.Show());
				Assert.Equal(BgmId.Dungeon.ToString(), SoundManager.GetCurrentBgmId());
				Assert.True(DungeonMap.Instance.gameObject.activeInHierarchy);
				// Loading logs no exception: the second accessory sheet holds ids above the first's.
				Assert.DoesNotContain(game.Log, x => x.StartsWith("Exception"));
			}
		}

		[Fact]
		public void TooLittleApOffersTheAdWhichRefillsApAndWaitsThreeHours()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				QuestPlay.OpenQuest(game);
				// Leaves 1 AP, below Normal's cost of 2, so the start offers the ad instead of
				// refusing.
				GameDataPlayer.DecreaceActionPoint(9);
				QuestPlay.Host.Tap("QuestAreaContent");
				QuestPlay.Host.Tap("QuestDungeonContent");
				QuestPlay.Host.Tap("QuestDifficultyContent");
				EngineRuntime.Run(1f);
				Assert.Contains("_messageSimple: Not enough action points. Watch a video to recover them?", QuestPlay.Host.Show());

				QuestPlay.Ok();
				// Extra time lets the ad play and close before the refill dialog is read.
				EngineRuntime.Run(3f);
				Assert.Contains("_messageSimple: Your action points are restored!", QuestPlay.Host.Show());
				Assert.Equal(GameDataPlayer.GetMaxActionPoint(), GameDataPlayer.GetActionPoint());
				Assert.False(QuestSystem.CanWatchMovieReward());
				// The next ad is allowed about three hours ahead; the one-minute window covers the
				// time the test has run since it was set.
				Assert.InRange(System.DateTime.Parse(GameDataManager.Instance.GameData.canWatchActionPointMovieRewardTime) - System.DateTime.Now, System.TimeSpan.FromMinutes(179), System.TimeSpan.FromMinutes(180));

				// With the ad spent, too little AP is only refused; so is a cost above the maximum.
				GameDataPlayer.DecreaceActionPoint(9);
				Assert.Equal(QuestSystem.ResultCodeStartQuest.ShortageOfActionPoint, QuestSystem.StartQuest(1, 1, Difficulty.Normal).code);
				GameDataManager.Instance.GameData.canWatchActionPointMovieRewardTime = "2000/01/01";
				GameDataPlayer.RecoveryActionPoint();
				QuestSystem.StartQuestResult result = QuestSystem.StartQuest(1, 1, Difficulty.VeryHard);
				Assert.Equal("Not enough action points.", result.message);
				Assert.True(TestGame.IsLoaded("QuestMain"));
			}
		}

		[Fact]
		public void FullInventoryOrNoWeaponStopsTheStartWithItsDialog()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				QuestPlay.OpenQuest(game);
				GameData data = GameDataManager.Instance.GameData;
				// 996 copies added to the three starting items make 999, which is refused as too
				// many weapons.
				data.items.AddRange(Enumerable.Repeat(data.items[0], 996));
				QuestPlay.Host.Tap("QuestAreaContent");
				QuestPlay.Host.Tap("QuestDungeonContent");
				QuestPlay.Host.Tap("QuestDifficultyContent");
				EngineRuntime.Run(1f);
				Assert.Contains("_messageSimple: You carry too many weapons to enter the quest.", QuestPlay.Host.Show());

				QuestPlay.Ok();
				// Removes exactly the 996 copies appended after the three starting items.
				data.items.RemoveRange(3, 996);
				for (int i = 0; i < data.slotsGuid.Length; i++)
				{
					// Every slot set to "empty" leaves no weapon equipped, which is the second
					// refusal.
					data.slotsGuid[i] = "empty";
				}
				QuestPlay.Host.Tap("QuestDifficultyContent");
				EngineRuntime.Run(1f);
				Assert.Contains("_messageSimple: No weapon is equipped", QuestPlay.Host.Show());
				// Neither refused start spent AP.
				Assert.Equal(10, GameDataPlayer.GetActionPoint());
			}
		}

		[Fact]
		public void QuestStatusOnlyMovesForwardAndANormalClearOpensKeyDungeonsAndHard()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				// Progress of only unopened dungeons reports area 1, as no progress does.
				GameDataManager.Instance.GameData.questProgresses.Clear();
				Assert.Equal(QuestStatus.Hide, GameDataQuest.GetQuestStatus(2, 1, Difficulty.Normal));
				Assert.Equal(1, GameDataQuest.GetProgressArea());
				GameDataQuest.SetQuestProgress(1, 1, Difficulty.Normal, QuestStatus.Cleared);
				GameDataQuest.SetQuestProgress(1, 1, Difficulty.Normal, QuestStatus.Played);
				Assert.Equal(QuestStatus.Cleared, GameDataQuest.GetQuestStatus(1, 1, Difficulty.Normal));
				// Clearing 1-1 on Normal opens the next dungeon and 1-1's Hard as New, but not
				// VeryHard and not the dungeon after next.
				GameDataQuest.CheckOpenKeyQuestint(1, 1);
				Assert.Equal(QuestStatus.New, GameDataQuest.GetQuestStatus(1, 2, Difficulty.Normal));
				Assert.Equal(QuestStatus.New, GameDataQuest.GetQuestStatus(1, 1, Difficulty.Hard));
				Assert.Equal(QuestStatus.Hide, GameDataQuest.GetQuestStatus(1, 1, Difficulty.VeryHard));
				Assert.Equal(QuestStatus.Hide, GameDataQuest.GetQuestStatus(1, 3, Difficulty.Normal));
			}
		}
	}
}
