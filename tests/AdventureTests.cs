/*
 * Plays adventure scripts through TestGame and checks what the screen shows as lines of "Name:
 * text" from GameHost.Show(). Before a script starts, the scene it leads to is added to
 * RecorderScene's table. The requests made when the script ends can then be read from
 * RecorderScene.Calls, in the order "load …", "loaded", "start". Taps go to AdventureMainPanel: a
 * tap while TextSending is still sending ends the sending, and a later tap moves to the next
 * message. Other tests cover the prologue from the title, a skip refused during a scene change,
 * the cut-scene viewer, English text and AdventureCommand's parameter lookup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalviVio;
using Host;
using PRIVEREL;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class AdventureTests
	{
		/// <summary>
		/// From the title, plays a script towards a recorder scene and runs until its first message.
		/// </summary>
		private static void PlayFromTitle(TestGame game, string script, SceneId next, List<object> args, string firstMessage)
		{
			game.BootToTitle();
			// Must happen before the script starts, so that the request at its end is logged in
			// RecorderScene.Calls.
			RecorderScene.AddToTable(next.ToString());
			SceneAdventure.ChangeAdventureScene(script, next, FadeId.Black, true, SubSceneId.None, args);
			game.RunUntil(() => Shown("MessageText: " + firstMessage));
		}

		private static bool Shown(string line)
		{
			return new GameHost().Show().Contains(line);
		}

		/// <summary>
		/// Taps the story on, half a second apart, until the next scene has started.
		/// </summary>
		private static void TapUntilNextScene(TestGame game)
		{
			game.RunUntil(() =>
			{
				AdventureMainPanel panel = Object.FindObjectOfType<AdventureMainPanel>();
				if (panel != null)
				{
					// The panel is looked up on every pass because it is gone once the story scene
					// has changed. Between taps 0.5 s runs, and the wait ends at "start", the last
					// of the recorded calls.
					panel.OnTapScreen();
				}
				EngineRuntime.Run(0.5f);
				return RecorderScene.Calls.Contains("start");
			});
		}

		[Fact]
		public void ScriptPlaysItsCommandsAMessageAtATapAndRequestsTheNextSceneWithItsArguments()
		{
			using (TestGame game = new TestGame())
			{
				PlayFromTitle(game, "sandbox", SceneId.Home, new List<object> { "a", 2 }, "テスト");
				TextSending sending = Object.FindObjectOfType<TextSending>();
				Assert.False(sending.isEndSending);
				Assert.True(Shown("NameText: アドベンチャラー"));
				Assert.Equal(Color.black, AdventureMainPanel.Instance.GetComponentInChildren<UnityEngine.UI.Image>().color);

				// This first tap comes while the text is still sending; 0.2 s later sending has
				// ended and the same message is still shown. Only the second tap moves on to the
				// next message.
				AdventureMainPanel.Instance.OnTapScreen();
				EngineRuntime.Run(0.2f);
				Assert.True(sending.isEndSending);
				Assert.True(Shown("MessageText: テスト"));
				AdventureMainPanel.Instance.OnTapScreen();
				game.RunUntil(() => Shown("MessageText: おわり"));

				TapUntilNextScene(game);
				// The args part lists the scene arguments joined by commas, so the list { "a", 2 }
				// gives "a,2".
				Assert.Equal("load title=False resident=True args=a,2", RecorderScene.Calls[0]);
				Assert.False(TestGame.IsLoaded("AdventureMain"));
			}
		}

		[Fact]
		public void ATapAsTheTextEndsOnItsOwnLeavesThePageForTheNextTap()
		{
			using (TestGame game = new TestGame())
			{
				PlayFromTitle(game, "sandbox", SceneId.Home, null, "テスト");
				TextSending sending = Object.FindObjectOfType<TextSending>();
				game.RunUntil(() => sending.isEndSending);
				// The text has already ended on its own here, so this tap and 0.5 s leave the same
				// message on screen, and the tap after that moves on.
				AdventureMainPanel.Instance.OnTapScreen();
				EngineRuntime.Run(0.5f);
				Assert.True(Shown("MessageText: テスト"));
				AdventureMainPanel.Instance.OnTapScreen();
				game.RunUntil(() => Shown("MessageText: おわり"));
			}
		}

		[Fact]
		public void SkipLeavesAtOnceAndTheEndOfTheScriptRequestsNothingMore()
		{
			using (TestGame game = new TestGame())
			{
				PlayFromTitle(game, "dungeon_01_01_end", SceneId.DungeonResult, new List<object> { "a" }, "森の奥から光が差している。");
				AdventureMainPanel.Instance.OnTapScreen();
				EngineRuntime.Step();
				AdventureMainPanel.Instance.OnTapScreen();
				EngineRuntime.Run(0.2f);
				// The skip is called by name on the host. The extra 2 s after "start" lets any
				// second request show up. The asserts then require exactly three calls and no
				// "requested while a change is running" log line.
				new GameHost().Call("AdventureMainPanel", "OnTapSkipButton");
				game.RunUntil(() => RecorderScene.Calls.Contains("start"));
				EngineRuntime.Run(2f);
				Assert.Equal(new[] { "load title=False resident=True args=a", "loaded", "start" }, RecorderScene.Calls);
				Assert.DoesNotContain(game.Log, x => x.Contains("requested while a change is running"));
			}
		}

		[Fact]
		public void NewGameShowsThePrologueThenPlaysItsScriptAndRequestsTheTutorialBattle()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				CutSceneItem prologue = CutSceneManager.Instance.GetCutSceneItem(CutSceneId.AdventurePrologue);
				// The prologue cut scene is already active at the title, before the tap that
				// starts the new game.
				Assert.True(prologue.gameObject.activeInHierarchy);
				RecorderScene.AddToTable("Battle");

				new GameHost().Call("TitleMainPanel", "OnTapScreen");
				game.RunUntil(() => Shown("MessageText: 起きて！森に魔物が出たの！"));
				Assert.True(Shown("NameText: セア"));
				// The Adventurer on the left and Sea on the right, both shown; the speaker in full colour.
				AdventureMainPanel panel = AdventureMainPanel.Instance;
				// Character 1, the Adventurer, is on the left and character 2, Sea, on the right.
				// Sea speaks first, so she is white and he is grey.
				Assert.Equal(new[] { "left", "right" }, new[] { 1, 2 }.Select(panel.GetAdventureCharacterPosition));
				Assert.True(panel.GetAdventureCharacter(1).gameObject.activeInHierarchy && panel.GetAdventureCharacter(2).gameObject.activeInHierarchy);
				Assert.Equal(new[] { Color.gray, Color.white }, new[] { 1, 2 }.Select(x => panel.GetAdventureCharacter(x).skeletonGraphic.color));
				// Set again on her side, Sea stays shown; the Adventurer moved to the right is found there
				// only, so Sea set on the left then leaves him shown.
				panel.SetCharacterPosition(2, "right");
				Assert.True(panel.GetAdventureCharacter(2).gameObject.activeInHierarchy);
				panel.SetCharacterPosition(1, "right");
				panel.SetCharacterPosition(2, "left");
				Assert.Equal(new[] { "right", "left" }, new[] { 1, 2 }.Select(panel.GetAdventureCharacterPosition));
				Assert.True(panel.GetAdventureCharacter(1).gameObject.activeInHierarchy && panel.GetAdventureCharacter(2).gameObject.activeInHierarchy);
				TapUntilNextScene(game);
				Assert.Equal("load title=False resident=True args=Tutorial,Tutorial", RecorderScene.Calls[0]);
			}
		}

		[Fact]
		public void ASkipRefusedWhileTheChangeIntoTheStoryRunsLeavesTheScriptToRequestTheBattle()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				RecorderScene.AddToTable("Battle");
				new GameHost().Call("TitleMainPanel", "OnTapScreen");
				game.RunUntil(() => Object.FindObjectOfType<AdventureMainPanel>() != null);
				new GameHost().Call("AdventureMainPanel", "OnTapSkipButton");
				// The skip comes while the change into the story is still running, so it is
				// refused with a log line naming Battle. The script still requests the battle
				// itself once it has been tapped through.
				Assert.Contains(game.Log, x => x.Contains("Battle requested while a change is running"));
				TapUntilNextScene(game);
				Assert.StartsWith("load title=False resident=True args=Tutorial", RecorderScene.Calls[0]);
			}
		}

		[Fact]
		public void CutSceneViewerLoadsTheShopPowerUpItemAndPlaysItsAppearState()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("SceneCutSceneViewer");
				// Stands for a press of the viewer's "Play" GUI button.
				EngineRuntime.PressedGuiButton = "Play";
				game.RunUntil(() => CutSceneManager.Instance.GetCutSceneItem(CutSceneId.ShopPowerUpItem) != null);
				Animator animator = CutSceneManager.Instance.GetCutSceneItem(CutSceneId.ShopPowerUpItem).GetComponent<Animator>();
				EngineRuntime.Run(0.5f);
				// normalizedTime counts full plays of the state, so after 0.5 s it is part way
				// through. After 1.1 s in all it has reached at least 1, the end of one play.
				Assert.InRange(animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.3f, 0.7f);
				EngineRuntime.Run(0.6f);
				Assert.True(animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f);
			}
		}

		[Fact]
		public void UnderEnglishTheScriptShowsItsEnglishText()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				PlayFromTitle(game, "sandbox", SceneId.Home, null, "Test");
				Assert.True(Shown("NameText: Adventurer"));
			}
		}

		[Fact]
		public void ParametersAreFoundByKeyWithDefaultsAndAnUnknownCommandIsSkipped()
		{
			AdventureCommand command = new AdventureCommand(new AdventureCommandData
			{
				commandId = "no_such_command",
				paramType01 = "time", paramValue01 = "0.5",
				paramType02 = "time", paramValue02 = "9",
				paramType03 = "", paramValue03 = "x",
			});
			// Lookup is by key, and the first "time" entry wins, so 0.5 is returned rather than 9.
			// Keys that are not present give back the default passed in.
			Assert.Equal(0.5f, command.FindParameterFloat("time", 1f));
			Assert.Equal(3, command.FindParameterInteger("index", 3));
			Assert.Equal("left", command.FindParameterString("position", "left"));
			// The third entry's type is empty, yet the empty key is still not found.
			Assert.False(command.ExistParameterKey(""));

			// The unknown command's routine yields once and then ends, so the script goes on
			// instead of stopping.
			IEnumerator routine = new GameObject("parser").AddComponent<AdventureScriptParser>().ExecuteCommandRoutine(command);
			Assert.True(routine.MoveNext());
			Assert.False(routine.MoveNext());
		}
	}
}
