/*
 * Boots each sample and test scene by name, as the host's scene option does, and drives it through
 * host commands or direct handler calls. The tests then read the screen text, the game log, files
 * under the data path or the notification schedule. Press runs the host's gui command for an
 * on-screen button label and gives it half a second of engine time.
 */
using System.IO;
using System.Linq;
using Host;
using PRIVEREL;
using Prime31;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The sample and test scenes, each started as the host's --scene does.
	/// </summary>
	public class SamplesTests
	{
		private static readonly GameHost Host = new GameHost();

		private static void Press(string label)
		{
			// The gui command presses the on-screen button whose label matches; the following run
			// lets its handler finish.
			Host.Execute("gui " + label);
			EngineRuntime.Run(0.5f);
		}

		[Fact]
		public void FileSampleWritesItsTestFileUnderPersistentData()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("LocalFileSystemSampleScene");
				Press("save file test");
				// The sample writes under the test game's persistent data path, in a database
				// folder.
				Assert.Equal("hogehoge", File.ReadAllText(Path.Combine(game.DataPath, "database", "test.txt")));
			}
		}

		[Fact]
		public void DialogTestOpensTheTallYesNoDialogAndLogsTheAnswer()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("SceneDialogTest");
				// The message only starts with "ghost" and a line break, so the test matches on
				// that start and not on the whole text.
				game.RunUntil(() => Host.Show().Any(x => x.StartsWith("_messageSimple: ghost\n")));
				Host.Call("DialogPanel", "OnTapButtonNO");
				// The NO answer reaches the close callback as False.
				game.RunUntil(() => game.Log.Contains("Log: CompleteCloseAction : False"));
			}
		}

		[Fact]
		public void AdventureSamplePlaysItsScriptInTheDeviceLanguage()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("AdventureSampleScene");
				// With no language given to TestGame, the script shows its Japanese name text.
				game.RunUntil(() => Host.Show().Contains("NameText: アドベンチャラー"));
			}
		}

		[Fact]
		public void DungeonGeneratorLoadsItsMapAndTheUnitWalksIt()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("DungeonGeneratorSampleScene");
				// The map loads asynchronously, so the flick waits until the project data and chip
				// (0, 0) both exist.
				game.RunUntil(() => DungeonLoader.Instance.projectData != null && DungeonLoader.Instance.GetDungeonChip(0, 0) != null);
				EngineRuntime.Run(1f);
				QuestPlay.Flick(0, -200);
				// A drag of -200 on the y axis ends with the unit on chip (0, 1).
				Assert.Equal(new Vector2(0, 1), QuestPlay.Position());
			}
		}

		[Fact]
		public void ResultPanelTestCountsUpToItsValues()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				game.Boot("SceneEditDungeoResultMainUI");
				// Six seconds let every counter finish counting up before the texts are read.
				EngineRuntime.Run(6f);
				foreach (string line in new[] { "_playerLevelText: Lv.2", "_coinCounterText: 350", "_medalCounterText: 3", "_dungeonNameText: Forest Gate" })
				{
					Assert.Contains(line, Host.Show());
				}
			}
		}

		[Fact]
		public void AdTestsOpenAndCancelTheInterstitialAndLogEachRewardStatus()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("ScevelreTorAdTest");
				Press("広告開く");
				Press("広告キャンセル");
				Assert.Contains("Log: Adfurikun: interstitial ad (blank) shown", game.Log);
				Assert.Contains("Warning: AdfurikunIntersAdClose ", game.Log);
				Assert.Contains(game.Log, x => x.Contains("CancelInterstitialAd"));

				game.Boot("ScevelreTorMovieRewardTest");
				Press("どうがさいせいてすと");
				// Keeps only the log lines of the movie reward sample, strips the five-character
				// "Log: " prefix and expects its three entries in order.
				Assert.Equal(new[] { "再生開始", "再生完了", "動画を閉じた" }, game.Log.Where(x => x.StartsWith("Log: 再生") || x.StartsWith("Log: 動画")).Select(x => x.Substring(5)));
			}
		}

		[Fact]
		public void StoreTestOpensTheStoreViewAndNotificationTestSchedulesApRecovery()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("ScemideVanTest");
				Press("ストア開く");
				Assert.Contains("Log: AppC: item store view opened (it shows nothing here)", game.Log);

				game.Boot("ScepelteLorTest");
				Host.Call("ScepelteLorTest", "Test");
				// The last entry in the schedule is the one the test just made.
				AndroidNotificationConfiguration scheduled = EtceteraAndroid.scheduledNotifications.Values.Last();
				Assert.Equal(10, scheduled.secondsFromNow);
				Assert.Equal("体力回復", scheduled.title);
			}
		}
	}
}
