/*
 * Drives the dungeon through a TestGame: each test enters a quest, moves by flicks or raw pointer
 * events, runs engine time, and then checks the position, the lines from Host.Show(), the saved
 * GameData and the dungeon singletons. QuestPlay supplies the shared steps: entering, flicking,
 * answering dialogs and waiting for scenes. A scene request lands on a recorder added to a table
 * under the scene's name, so a test waits until that recorder logs "start". Private fields are
 * read by reflection through Get.
 */
using System.Collections.Generic;
using System.Linq;
using CalviVio;
using PRIVEREL;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
	public class DungeonTests
	{
		[Fact]
		public void FlicksAndDragsMoveOneChipWhereOpenRevealTheMinimapAndFinishTheTutorial()
		{
			// English is chosen so the asserted texts are the English ones.
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				// The tutorial is left unfinished so the session opens with the drag prompt.
				QuestPlay.EnterDungeon(game, tutorialFinished: false);
				Assert.Contains("_messageSimple: Drag the screen to move!", QuestPlay.Host.Show());
				foreach (string line in new[] { "LvText: LV1", "NameText: Adventurer", "ExpText: Next level: 100", "_textRewardCoinCounter: 0" })
				{
					Assert.Contains(line, QuestPlay.Host.Show());
				}
				QuestPlay.Ok();

				// An upward flick from the start (0,0) is expected to leave the player where it is
				// and the tutorial unfinished.
				QuestPlay.Flick(0, 200);
				Assert.Equal(new Vector2(0, 0), QuestPlay.Position());
				Assert.False(GameDataManager.Instance.GameData.tutorialFinished);

				// A slow drag of the map leftwards walks right.
				MapController controller = Object.FindObjectOfType<MapController>();
				// One PointerEventData is shared: the press is at its default position, then it
				// moves -400 in x and is held a second, which makes it a slow drag.
				PointerEventData data = new PointerEventData(EventSystem.current);
				controller.OnPointerDown(data);
				data.position = new Vector2(-400, 0);
				controller.OnDrag(data);
				EngineRuntime.Run(1f);
				controller.OnPointerUp(data);
				// Lets the step onto the next chip finish before checking.
				EngineRuntime.Run(1.5f);
				Assert.Equal(new Vector2(1, 0), QuestPlay.Position());
				Assert.True(GameDataManager.Instance.GameData.tutorialFinished);
				Assert.Contains("_messageSimple: Well done! Head for the goal!", QuestPlay.Host.Show());
				// Only the chip walked onto shows its minimap icon; (2,0) stays hidden.
				Assert.True(DungeonLoader.Instance.GetDungeonMinimapChip(1, 0).imageIcon.gameObject.activeSelf);
				Assert.False(DungeonLoader.Instance.GetDungeonMinimapChip(2, 0).imageIcon.gameObject.activeSelf);
				// One chip to the right is expected to move the minimap root by -32 in x.
				Assert.Equal(new Vector3(-32, 0, 0), DungeonLoader.Instance.rootTransformMinimap.localPosition);
				TiledMapProjectData map = DungeonLoader.Instance.projectData;
				// Every trace log entry must lie inside the map's width and height.
				Assert.DoesNotContain(Get<List<DungeonTraceLog>>(DungeonLog.Instance, "_traceLogs"), x => x.chipX >= map.width || x.chipY >= map.height);

				// A press released without a drag reports no drag, not the one before.
				MapGestureData released = null;
				// The listener on the private event keeps the gesture that the release reports.
				Get<UnityEventGesture>(controller, "_onPointerUp").AddListener(x => released = x);
				// data still holds x = -400 from the drag above. A press and release at the same
				// spot must report a zero drag and not repeat the earlier -400.
				controller.OnPointerDown(data);
				controller.OnPointerUp(data);
				Assert.Equal(Vector3.zero, released.dragVector);
				Assert.Equal(Vector3.zero, released.dragVectorRate);
			}
		}

		[Fact]
		public void AChestPlaysItsCutSceneNamesAndCountsItsPrizeOnce()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				QuestPlay.EnterDungeon(game);
				// A downward flick from (0,0) lands on the chest at (0,1).
				QuestPlay.Flick(0, -200);
				Assert.NotNull(CutSceneManager.Instance.GetCutSceneItem(CutSceneId.DungeonDropItem));
				Assert.Contains("_messageSimple: You got Leather armor!", QuestPlay.Host.Show());
				QuestPlay.Ok();
				EngineRuntime.Run(1f);
				Assert.Contains("_textRewardTresureCounter: 1", QuestPlay.Host.Show());
				DungeonGimmick chest = DungeonLoader.Instance.GetDungeonGimmick(0, 1);
				// Once opened, the chest shows the second of its private sprites.
				Assert.Same(Get<System.Collections.Generic.List<Sprite>>(chest, "_sprites")[1], chest.imageIcon.sprite);

				// Stepping off and back onto the opened chest must not count it again, so the
				// count stays 1.
				QuestPlay.Flick(0, 200);
				QuestPlay.Flick(0, -200);
				Assert.Equal(new Vector2(0, 1), QuestPlay.Position());
				Assert.Equal(1, DungeonLog.Instance.GetRewardTresureCount());
			}
		}

		[Fact]
		public void AMonsterRequestsBattleWithItsEncounterAndIsNotMetOnceBeaten()
		{
			using (TestGame game = new TestGame())
			{
				QuestPlay.EnterDungeon(game);
				// The Battle recorder is registered before the move so the scene request is
				// captured.
				RecorderScene.AddToTable("Battle");
				// Two flicks right reach the monster at (2,0).
				QuestPlay.Flick(200, 0);
				QuestPlay.Flick(200, 0);
				game.RunUntil(() => RecorderScene.Calls.Contains("start"));
				DungeonBattleLog log = DungeonLog.Instance.GetDungeonBattleLog(2, 0);
				// The encounter handed to battle is the very log object the dungeon keeps for that
				// chip, with its monster and the normal battle BGM.
				Assert.Same(log, DungeonEncounterData.Instance.battleLog);
				Assert.Same(log.monster, DungeonEncounterData.Instance.monsterData);
				Assert.Equal("monster", log.monster.monsterType);
				Assert.Equal(BgmId.BattleNormal, DungeonEncounterData.Instance.bgmId);

				// Won: back on the same chip with the same rolls; leaving and coming back meets nothing.
				log.isEncount = true;
				SceneChanger.Instance.ChangeRequest(SceneId.Dungeon, SubSceneId.None);
				QuestPlay.WaitScene(game, "DungeonMain");
				Assert.Equal(new Vector2(2, 0), QuestPlay.Position());
				Assert.Same(log, DungeonLog.Instance.GetDungeonBattleLog(2, 0));
				// Calls are cleared so only the walk below counts; stepping off and back on must
				// request no battle.
				RecorderScene.Calls.Clear();
				QuestPlay.Flick(-200, 0);
				QuestPlay.Flick(200, 0);
				EngineRuntime.Run(2f);
				Assert.Empty(RecorderScene.Calls);
			}
		}

		[Fact]
		public void RetireAsksAndYesGoesHomeWithoutRewards()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				QuestPlay.EnterDungeon(game);
				// The chest at (0,1) is opened and its message closed before giving up.
				QuestPlay.Flick(0, -200);
				QuestPlay.Ok();
				RecorderScene.AddToTable("Home");
				QuestPlay.Host.Tap("Button@MenuButton");
				EngineRuntime.Run(0.5f);
				Assert.Contains("_messageSimple: Give up and return home?", QuestPlay.Host.Show());
				QuestPlay.Ok();
				game.RunUntil(() => RecorderScene.Calls.Contains("start"));
				// Money 500 and 3 items are expected unchanged, so the chest's armor is not kept
				// after retiring.
				Assert.Equal(500, GameDataManager.Instance.GameData.money);
				Assert.Equal(3, GameDataManager.Instance.GameData.items.Count);
			}
		}

		[Fact]
		public void TheGoalAsksThenTheResultClearsGrantsOnceCountsUpAndTheAdMultipliesTheCoins()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				QuestPlay.EnterDungeon(game);
				// Both drop logs are marked picked up and the position is set straight to (4,2).
				// The one flick down is then expected to bring the goal prompt.
				DungeonLog.Instance.GetDungeonItemDropLog(0, 1).isPickup = true;
				DungeonLog.Instance.GetDungeonItemDropLog(3, 0).isPickup = true;
				DungeonMap.Instance.SetCurrentPosition(4, 2);
				QuestPlay.Flick(0, -200);
				Assert.Contains("_messageSimple: You reached the goal. End the adventure?", QuestPlay.Host.Show());
				QuestPlay.Ok();
				QuestPlay.WaitScene(game, "AdventureMain");
				QuestPlay.Host.Call("AdventureMainPanel", "OnTapSkipButton");
				QuestPlay.WaitScene(game, "DungeonResultMain");
				// Four seconds for the result count-up to finish.
				EngineRuntime.Run(4f);

				GameData data = GameDataManager.Instance.GameData;
				// Clearing area 1 dungeon 1 on Normal marks it Cleared and the next dungeon New.
				Assert.Equal(QuestStatus.Cleared, GameDataQuest.GetQuestStatus(1, 1, Difficulty.Normal));
				Assert.Equal(QuestStatus.New, GameDataQuest.GetQuestStatus(1, 2, Difficulty.Normal));
				// 800 = 500 + the 300 coins shown on the result. The job gains 1 experience, and
				// the items go from 3 to 4.
				Assert.Equal(800, data.money);
				Assert.Equal(1, data.jobs[0].jobExperience);
				Assert.Equal(4, data.items.Count);
				Assert.Contains("_coinCounterText: 300", QuestPlay.Host.Show());
				// A second Apply leaves money at 800, so the reward is granted only once.
				DungeonRewardSystem.Apply();
				Assert.Equal(800, data.money);

				QuestPlay.Host.Call("DungeonResultMainPanel", "OnTapOK");
				// Two taps on the ad button must play only one reward video.
				QuestPlay.Host.Tap("Button@AdButton");
				QuestPlay.Host.Tap("Button@AdButton");
				EngineRuntime.Run(3f);
				Assert.Single(game.Log, x => x.Contains("reward video (blank) played"));
				int rate = DungeonLog.Instance.rewardUpRate;
				// The multiplied amount replaces the first 300 rather than adding to it. For
				// example, rate 3 gives 500 + 900 = 1400, shown as "900G".
				Assert.Equal(500 + 300 * rate, data.money);
				Assert.True(QuestPlay.Shown("_coinCountText: " + (300 * rate).ToString("#,0") + "G"));
				QuestPlay.Ok();
				QuestPlay.Host.Call("DungeonResultChancePanel", "OnTapSkip");
				QuestPlay.WaitScene(game, "QuestMain");
				// Booting again reloads the saved data, so equal money proves the multiplied
				// amount was saved.
				game.Boot();
				Assert.Equal(500 + 300 * rate, GameDataManager.Instance.GameData.money);
			}
		}

		[Fact]
		public void TheReviewRequestAfterArea1Dungeon5AndTheEndingAfterArea6Dungeon5ShowOnce()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				game.BootToTitle();
				// The first clear of area 1 dungeon 5 is expected to show two prompts. Accepting
				// both opens a store page URL before QuestMain.
				ShowResultAndLeave(game, 1, 5);
				Assert.Contains("_messageSimple: Are you enjoying the adventure?", QuestPlay.Host.Show());
				QuestPlay.Ok();
				Assert.Contains("_messageSimple: Would you write us a review?", QuestPlay.Host.Show());
				QuestPlay.Ok();
				QuestPlay.WaitScene(game, "QuestMain");
				Assert.Equal("https://play.google.com/store/apps/details?id=jp.co.example.clasharms", EngineRuntime.OpenedUrls.Last());
				// Clearing the same dungeon again goes straight to QuestMain, so the prompts show
				// once.
				ShowResultAndLeave(game, 1, 5);
				QuestPlay.WaitScene(game, "QuestMain");

				// The Home recorder catches the request made by skipping the ending.
				RecorderScene.AddToTable("Home");
				// Area 6 dungeon 5 sets showEnding and routes to AdventureMain. A second clear
				// below goes to QuestMain without it.
				ShowResultAndLeave(game, 6, 5);
				QuestPlay.WaitScene(game, "AdventureMain");
				Assert.True(GameDataManager.Instance.GameData.showEnding);
				QuestPlay.Host.Call("AdventureMainPanel", "OnTapSkipButton");
				game.RunUntil(() => RecorderScene.Calls.Contains("start"));
				ShowResultAndLeave(game, 6, 5);
				QuestPlay.WaitScene(game, "QuestMain");
			}
		}

		/// <summary>
		/// The result of a clear of (area, dungeon) Normal, then Skip on the chance panel.
		/// </summary>
		private static void ShowResultAndLeave(TestGame game, int areaId, int dungeonId)
		{
			// The settings are written and the reward system reset before the scene request, so
			// each call starts its result from a reset reward for the given area and dungeon.
			DungeonSetting.Instance.areaId = areaId;
			DungeonSetting.Instance.dungeonId = dungeonId;
			DungeonSetting.Instance.difficulty = Difficulty.Normal;
			DungeonRewardSystem.Reset();
			SceneChanger.Instance.ChangeRequest(SceneId.DungeonResult, SubSceneId.None);
			QuestPlay.WaitScene(game, "DungeonResultMain");
			QuestPlay.Host.Call("DungeonResultMainPanel", "OnTapOK");
			QuestPlay.Host.Call("DungeonResultChancePanel", "OnTapSkip");
			EngineRuntime.Run(1f);
		}

		[Fact]
		public void CorridorChipsOpenOnTheSidesTheirIdsName()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				// A bare chip component outside any scene; only chipId changes between cases.
				DungeonChip chip = new GameObject("chip").AddComponent<DungeonChip>();
				InputDirection[] sides = { InputDirection.Up, InputDirection.Right, InputDirection.Down, InputDirection.Left };
				// The expected open sides are initials in Up, Right, Down, Left order; a wall and
				// None open nowhere.
				foreach (var (id, open) in new[] { (DungeonChipId.ChipUR, "UR"), (DungeonChipId.ChipRDL, "RDL"), (DungeonChipId.ChipURDL, "URDL"), (DungeonChipId.ChipWall, ""), (DungeonChipId.None, "") })
				{
					chip.chipId = id;
					// The first letter of each side that IsMoveDirection accepts is joined in
					// order, so ChipRDL gives "RDL".
					Assert.Equal(open, string.Concat(sides.Where(chip.IsMoveDirection).Select(x => x.ToString()[0])));
				}
			}
		}

		[Fact]
		public void WeightedDrawsFollowTheirWeightsAndAMissIsEmpty()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				int[] counts = new int[3];
				for (int i = 0; i < 1000; i++)
				{
					// Weights 10, 0 and 90 over 1000 draws put about 100 on index 0 (allowed
					// 70–130). A zero weight is never drawn.
					counts[LotteryUtility.GetRandomIndex(new[] { 10, 0, 90 })]++;
				}
				Assert.Equal(0, counts[1]);
				Assert.InRange(counts[0], 70, 130);
				int[] rates = Enumerable.Range(0, 300).Select(_ => DungeonRewardSystem.LotteryRewardUpRate()).ToArray();
				// Every rolled rate must be one of these values, and 2 must be the most frequent.
				Assert.Subset(new HashSet<int> { 2, 3, 4, 5, 7, 10 }, rates.ToHashSet());
				Assert.Equal(2, rates.GroupBy(x => x).OrderByDescending(x => x.Count()).First().Key);

				// Encounters by encounterRate among the dungeon's own rows; drops padded with misses.
				DungeonBattleLog[] logs = Enumerable.Range(0, 200).Select(_ => DungeonEncountSystem.CreateMonsterBattleLog(DungeonChipId.GimmickMonster, 0, 0, 1, 1, Difficulty.Normal)).ToArray();
				Assert.Equal(new[] { 1, 3 }, logs.Select(x => x.monster.monsterId).Distinct().OrderBy(x => x));
				Assert.Equal(2, DungeonEncountSystem.CreateBossBattleLog(DungeonChipId.GimmickBoss, 1, 1, Difficulty.Normal, 0, 0).monster.monsterId);
				Assert.Equal(new[] { DungeonDropItemType.None, DungeonDropItemType.Consume, DungeonDropItemType.Coin }, logs.Select(x => x.drop.itemType).Distinct().OrderBy(x => x));
				DungeonDropData[] chests = Enumerable.Range(0, 300).Select(_ => DungeonDropSystem.LotteryRandomTresure(1, 1, Difficulty.Normal)).ToArray();
				Assert.Equal(new[] { DungeonDropItemType.None, DungeonDropItemType.Consume, DungeonDropItemType.Coin }, chests.Select(x => x.itemType).Distinct().OrderBy(x => x));
			}
		}

		/// <summary>
		/// Reads a private instance field of the target's runtime type by name. GetField returns
		/// null for a wrong name, which throws NullReferenceException here, and private fields
		/// declared on a base class are not found this way.
		/// </summary>
		private static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
		}
	}
}
