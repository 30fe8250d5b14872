/*
 * Drives the arena scene through TestGame and a GameHost that calls, taps and shows scene objects
 * by name. Each test boots to the title and sets the arena progress and the tutorial flag. It then
 * changes to the arena and reads three things: the contest tabs (the Toggle on each
 * ContestDummyToggle), the reward rows (ArenaRemunerationText) and the reward popup entries.
 * Battles either run on AUTO through Fight, or are stood in for by ComeBack, which adds wins to
 * masterDataArenaInfo._StageClearNum before reopening the arena. The Data, Info and
 * DungeonPlayerStatus singletons keep their state through scene changes within one test, so each
 * step builds on the one before.
 */
using System.Collections.Generic;
using System.Linq;
using CalviVio;
using Host;
using PRIVEREL;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The arena data: contest 0 has stages 1-3 (item 1, 10 medals, a weapon slot), contest 1
	/// stages 4-5 (weapon 24, an accessory slot), contest 2 stages 6-7 (needs area 6 open).
	/// </summary>
	public class ArenaTests
	{
		/// <summary>
		/// One host is shared by every call, tap and screen read in a test.
		/// </summary>
		private readonly GameHost _host = new GameHost();

		private static GameData Data
		{
			get { return Singleton<GameDataManager>.Instance.GameData; }
		}

		private static masterDataArenaInfo Info
		{
			get { return Singleton<masterDataArenaInfo>.Instance; }
		}

		/// <summary>
		/// From the title to the arena, with stages already passed and the tutorial seen or not.
		/// </summary>
		private static void EnterArena(TestGame game, int passed = 0, bool tutorialSeen = true)
		{
			game.BootToTitle();
			// Both are set before the scene is opened, so the arena sees them as it loads.
			GameDataArena.SetArenaProgress(passed);
			Data.TutrialArena = tutorialSeen;
			OpenArena(game);
		}

		private static void OpenArena(TestGame game)
		{
			SceneChanger.Instance.ChangeRequest(SceneId.Arena, FadeId.Black, true, true, true);
			game.RunUntil(() => TestGame.IsLoaded("ArenaMain") && !TestGame.SceneChangerIsBusy());
			// Runs one more frame after the change has ended, because the tests read tabs and rows
			// straight after this.
			EngineRuntime.Step();
		}

		/// <summary>
		/// What the battle leaves when it ends (GameManager's arena path): one clear per win, then
		/// back to the arena.
		/// </summary>
		private static void ComeBack(TestGame game, int wins)
		{
			// Takes the place of a fight. The wins raise the clear count that the arena finds on
			// reopening, and the asserts then expect the new stages to be granted.
			Info._StageClearNum += wins;
			OpenArena(game);
		}

		/// <summary>
		/// Takes part in the selected contest and lets the battle run on AUTO until it returns.
		/// </summary>
		private void Fight(TestGame game)
		{
			_host.Call("ArenaParticipationWindow", "OnTapParticipationButton");
			game.RunUntil(() => TestGame.IsLoaded("BattleMain") && !TestGame.SceneChangerIsBusy());
			_host.Call("SceneBattle", "OnClickAutoButton");
			game.RunUntil(() => TestGame.IsLoaded("ArenaMain") && !TestGame.SceneChangerIsBusy(), 180f);
			EngineRuntime.Step();
		}

		private static List<string> Rows()
		{
			// Each row reads as "<wins> <reward>", plus " cleared" when its clear mark is active,
			// for example "1 in a row Potion / Item cleared".
			return Object.FindObjectsOfType<ArenaRemunerationText>().Select(x => x.WinOutText.text + " " + x.ItemTypeText.text + (x.ArenaClearMark.activeSelf ? " cleared" : "")).ToList();
		}

		private static List<ContestDummyToggle> Tabs()
		{
			return Object.FindObjectsOfType<ContestDummyToggle>().ToList();
		}

		private static bool Open(int contest)
		{
			// Indexing by contest assumes that FindObjectsOfType gives the tabs in contest order.
			// A contest counts as open when its tab's Toggle is interactable.
			return Tabs()[contest].GetComponent<Toggle>().interactable;
		}

		/// <summary>
		/// The reward popup's entries on show (each a copy of the template with its banner).
		/// </summary>
		private static int PopupEntries()
		{
			return Object.FindObjectsOfType<Image>().Count(x => x.name == "ItemBanner");
		}

		[Fact]
		public void TheFirstVisitShowsTheTutorialTheOpenContestAndItsRewards()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				EnterArena(game, tutorialSeen: false);
				Assert.Equal("Arena", SoundManager.GetCurrentBgmId());
				Assert.StartsWith("Welcome to the arena!", Object.FindObjectOfType<ArenaTutorialPanel>().GetComponentInChildren<Text>().text);
				_host.Call("ArenaTutorialPanel", "tutrialButton");
				// After the tutorial button is tapped, the panel no longer holds any Text.
				Assert.Null(Object.FindObjectOfType<ArenaTutorialPanel>().GetComponentInChildren<Text>());

				Assert.Equal(new[] { "Local contest", "National contest", "World contest" }, Tabs().Select(x => x.GetComponentInChildren<Text>().text));
				Assert.Equal(new[] { true, false, false }, new[] { Open(0), Open(1), Open(2) });
				Assert.Equal(new[] { "1 in a row Potion / Item", "2 in a row Medals / x10", "3 in a row Slot unlock / Weapon" }, Rows());

				// Reopening the arena shows no tutorial text, so the first visit must have
				// recorded it as seen.
				OpenArena(game);
				Assert.Null(Object.FindObjectOfType<ArenaTutorialPanel>().GetComponentInChildren<Text>());
			}
		}

		[Fact]
		public void AnOpenTabSelectsItsContestAndALockedOneCannotBeChosen()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				EnterArena(game, passed: 3);
				// With three stages passed, contest 1 is already selected on entry and its two
				// rows are shown.
				Assert.Equal(1, Info._ArenaSelectContest);
				Assert.Equal(new[] { "1 in a row Bronze Sword / Weapon", "2 in a row Slot unlock / Accessory" }, Rows());

				_host.Tap("ContestDummyToggle#0");
				Assert.Equal(0, Info._ArenaSelectContest);
				Assert.Equal(new[] { "1 in a row Potion / Item cleared", "2 in a row Medals / x10 cleared", "3 in a row Slot unlock / Weapon cleared" }, Rows());

				// Contest 2 is locked, so the tap leaves contest 0 selected with its three rows.
				_host.Tap("ContestDummyToggle#2");
				Assert.Equal(0, Info._ArenaSelectContest);
				Assert.Equal(3, Rows().Count);
			}
		}

		[Fact]
		public void AContestOpensOnceThePreviousIsPassedAndTheWorldOneAlsoNeedsArea6()
		{
			using (TestGame game = new TestGame())
			{
				EnterArena(game, passed: 2);
				Assert.Equal(new[] { true, false, false }, new[] { Open(0), Open(1), Open(2) });

				EnterArena(game, passed: 5);
				Assert.Equal(new[] { true, true, false }, new[] { Open(0), Open(1), Open(2) });
				Assert.Equal(1, Info._ArenaSelectContest);

				// Adding a quest progress for area 6 and running one frame opens the world tab
				// without reopening the scene.
				Data.questProgresses.Add(new QuestProgress { areaId = 6, dungeonId = 1 });
				Data.questProgresses.Last().SetStatus(Difficulty.Normal, QuestStatus.New);
				EngineRuntime.Step();
				Assert.True(Open(2));
				Assert.True(GameDataArena.GetArenaRelease(2));
			}
		}

		[Fact]
		public void TakingPartFillsHpAndBpFightsTheContestsFightersInARowAndQuitReturnsToTheArena()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				EnterArena(game);
				// HP 1 and auto on are set first, so that the asserts below show taking part
				// refills HP and turns auto off. The clear count of 2 is likewise expected to
				// reset to 0.
				Singleton<DungeonPlayerStatus>.Instance.currentHp = 1;
				Singleton<DungeonPlayerStatus>.Instance.battleAuto = true;
				Info._StageClearNum = 2;
				_host.Call("ArenaParticipationWindow", "OnTapParticipationButton");
				// Stops as soon as the change begins, so the scene arguments are read before the
				// battle scene takes them.
				game.RunUntil(TestGame.SceneChangerIsBusy);

				object[] args = SceneChanger.Instance.SceneChangeArgs.ToArray();
				// The first argument names the arena mode, and the second is the selected
				// contest's stage list, ids 1 to 3.
				Assert.Equal("Arena", args[0]);
				Assert.Equal(new[] { 1, 2, 3 }, ((List<ArenaData>)args[1]).Select(x => x.ArenaID));
				Assert.Equal(0, Info._StageClearNum);
				DungeonPlayerStatus status = Singleton<DungeonPlayerStatus>.Instance;
				// Adventurer lv1: HP 100 (+1 % from the job's level-1 skill), BP 50.
				Assert.Equal(new object[] { 101f, 101f, 50f, 50f, 1, Job.Adventurer, false, false },
					new object[] { status.currentHp, status.maxHp, status.currentBp, status.maxBp, status.level, status.job, status.battleAuto, status.battleFast });

				game.RunUntil(() => TestGame.IsLoaded("BattleMain") && !TestGame.SceneChangerIsBusy());
				Assert.Equal("ArenaBattle", SoundManager.GetCurrentBgmId());
				Assert.Contains("monsterNameText: Slime", _host.Show());
				_host.Call("SceneBattle", "OnClickAutoButton");
				game.RunUntil(() => _host.Show().Contains("textNumber: Battle 2"), 60f);
				// Each win during the run adds one to the clear count, so battle 2 starts with a
				// count of 1.
				Assert.Equal(1, Info._StageClearNum);
				game.RunUntil(() => _host.Show().Contains("textNumber: Battle 3"), 60f);
				Assert.Equal("ArenaBoss", SoundManager.GetCurrentBgmId());
				Assert.Contains("monsterNameText: Golem", _host.Show());

				// The menu's quit dialog is confirmed with OK, and the game then returns to the
				// arena, not home.
				_host.Call("SceneBattle", "OnClickMenuButton");
				EngineRuntime.Run(1f);
				Assert.Contains("_messageSimple: Quit the battle and return to the arena?", _host.Show());
				_host.Call("DialogPanel", "OnTapButtonOK");
				game.RunUntil(() => TestGame.IsLoaded("ArenaMain") && !TestGame.SceneChangerIsBusy());
			}
		}

		[Fact]
		public void TakingPartIsRefusedWithAFullInventoryOrWithoutAWeapon()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				EnterArena(game);
				// 999 consumables fill the inventory, which causes the first refusal.
				for (int i = 0; i < 999; i++)
				{
					GameDataAccessor.AddItem(ItemType.Consume, 1);
				}
				_host.Call("ArenaParticipationWindow", "OnTapParticipationButton");
				EngineRuntime.Run(2f);
				Assert.Contains("_messageSimple: You carry too many items to enter the arena.", _host.Show());
				_host.Call("DialogPanel", "OnTapButtonOK");
				EngineRuntime.Run(1f);

				Data.items.RemoveAll(x => x.itemType == (int)ItemType.Consume);
				// All five slots are emptied with an "empty" guid and type -1, so no weapon is
				// equipped.
				Data.slotsGuid = Enumerable.Repeat("empty", 5).ToArray();
				Data.slotsItemType = Enumerable.Repeat(-1, 5).ToArray();
				_host.Call("ArenaParticipationWindow", "OnTapParticipationButton");
				EngineRuntime.Run(2f);
				Assert.Contains("_messageSimple: No weapon is equipped", _host.Show());
				// Neither refusal starts a scene change.
				Assert.False(TestGame.SceneChangerIsBusy());
			}
		}

		[Fact]
		public void ComingBackGrantsThePassedStagesSavesAndOpensTheNextContest()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				EnterArena(game);
				int medal = Data.medal;
				int slots = Data.slotNum;
				Fight(game);

				// A first run through contest 0 pays all three stages: item 1, 10 medals and one
				// more slot. It also opens contest 1.
				Assert.Equal(3, PopupEntries());
				Assert.Equal(1, GameDataAccessor.GetItemAmount(ItemType.Consume, 1));
				Assert.Equal(medal + 10, Data.medal);
				Assert.Equal(slots + 1, Data.slotNum);
				Assert.True(Open(1));

				// The delete button closes the popup, leaving contest 1 selected.
				_host.Call("ArenaParticipationWindow", "OnTapParticipationDeleteButton");
				Assert.Equal(0, PopupEntries());
				Assert.Equal(1, Info._ArenaSelectContest);
				Assert.Equal(new[] { "1 in a row Bronze Sword / Weapon", "2 in a row Slot unlock / Accessory" }, Rows());

				// The progress of 3 comes back after a full reboot.
				game.BootToLogo();
				Assert.Equal(3, GameDataArena.GetArenaProgress());
			}
		}

		[Fact]
		public void AStageWithoutAPrizeShowsAnEntryAndTheNextStagesArePaid()
		{
			using (TestGame game = new TestGame())
			{
				EnterArena(game);
				List<ArenaData> stages = Singleton<MasterDataArena>.Instance.GetArenaDataList();
				ArenaData first = stages[0];
				// Stage 1 loses its prize. After two wins the popup still has two entries, and
				// stage 2's 10 medals are paid.
				first.ItemType = (int)ItemType.None;
				stages[0] = first;
				int medal = Data.medal;
				ComeBack(game, 2);
				Assert.Equal(2, PopupEntries());
				Assert.Equal(medal + 10, Data.medal);
			}
		}

		[Fact]
		public void OnlyStagesPassedForTheFirstTimeAreGrantedAndEachOnce()
		{
			using (TestGame game = new TestGame())
			{
				EnterArena(game, passed: 3);
				// With three stages passed the AUTO run loses in contest 1. The run leaves no
				// popup and no change in progress.
				Fight(game);
				Assert.Contains(game.Log, x => x.Contains("---- Lose..."));
				Assert.Equal(0, PopupEntries());
				Assert.Equal(3, GameDataArena.GetArenaProgress());

				// One win pays stage 4, weapon 24, bringing the amount to 2, and raises the
				// progress to 4.
				ComeBack(game, 1);
				Assert.Equal(1, PopupEntries());
				Assert.Equal(2, GameDataAccessor.GetItemAmount(ItemType.Weapon, 24));
				Assert.Equal(4, GameDataArena.GetArenaProgress());

				// Two wins pay only stage 5: stage 4 is not paid again, and accessory slot 2
				// opens.
				ComeBack(game, 2);
				Assert.Equal(1, PopupEntries());
				Assert.Equal(2, GameDataAccessor.GetItemAmount(ItemType.Weapon, 24));
				Assert.True(Data.accessories[2].opened);
				Assert.False(Data.accessories[3].opened);

				// Two more wins pay nothing new. Progress stays at 5, the last stage, and the
				// clear count is reset to 0.
				ComeBack(game, 2);
				Assert.Equal(0, PopupEntries());
				Assert.False(Data.accessories[3].opened);
				Assert.Equal(5, GameDataArena.GetArenaProgress());
				Assert.Equal(0, Info._StageClearNum);
			}
		}

		[Fact]
		public void TheBackButtonReturnsHome()
		{
			using (TestGame game = new TestGame())
			{
				EnterArena(game);
				// The back button loads the home scene and unloads the arena.
				_host.Call("SceneArena", "ReturnHomeinArena");
				game.RunUntil(() => TestGame.IsLoaded("HomeMain") && !TestGame.SceneChangerIsBusy());
				Assert.False(TestGame.IsLoaded("ArenaMain"));
			}
		}
	}
}
