/*
 * Tests the Home scene: the header and footer, the main buttons, the tutorial pointer,
 * interstitial and reward ads, the ad reward amount and the action-point notification. The static
 * helpers BootToHome, GoHome, AssertRequests, Dialog and Answer are shared with MenuTests. They
 * boot to Home, wait for scene changes to settle, catch scene requests with recorders, and read or
 * answer the simple dialog through GameHost. Most tests set GameData directly, call a panel method
 * by name, run engine time and then check what is shown, saved or logged.
 */
using System;
using System.Collections;
using System.Linq;
using CalviVio;
using Host;
using PelteLor;
using PRIVEREL;
using Prime31;
using UnityEngine;
using VelreTor;
using Xunit;

namespace Tests
{
	public class HomeTests
	{
		/// <summary>
		/// From the title, with the tutorial finished or not, to the started Home scene.
		/// </summary>
		internal static void BootToHome(TestGame game, bool tutorialFinished = true)
		{
			game.BootToTitle();
			// The flag is set after the title and before GoHome, so the Home scene that GoHome
			// starts sees it.
			Singleton<GameDataManager>.Instance.GameData.tutorialFinished = tutorialFinished;
			GoHome(game);
		}

		internal static void GoHome(TestGame game)
		{
			SceneChanger.Instance.ChangeRequest(SceneId.Home, FadeId.Black);
			// One Step starts the request. The wait then lasts until HomeMain is loaded and the
			// changer is idle, so the next request is never made during a change.
			EngineRuntime.Step();
			game.RunUntil(() => TestGame.IsLoaded("HomeMain") && !TestGame.SceneChangerIsBusy());
		}

		/// <summary>
		/// Calls a button and runs until the scene it requests (a recorder in the table) starts.
		/// </summary>
		internal static void AssertRequests(TestGame game, string type, string method, SceneId scene)
		{
			// The recorder is registered under the enum name before the call, so the request lands
			// on it and Home unloads.
			RecorderScene.AddToTable(scene.ToString());
			new GameHost().Call(type, method);
			game.RunUntil(() => RecorderScene.Calls.Contains("start"));
			Assert.False(TestGame.IsLoaded("HomeMain"));
		}

		internal static string Dialog()
		{
			// 16 is the length of "_messageSimple: ", so this returns the text of the first dialog
			// line. First throws when no dialog is shown.
			return new GameHost().Show().First(x => x.StartsWith("_messageSimple: ")).Substring(16);
		}

		internal static void Answer(bool ok)
		{
			// OK or NO on the dialog, then half a second for the answer to take effect.
			new GameHost().Call("DialogPanel", ok ? "OnTapButtonOK" : "OnTapButtonNO");
			EngineRuntime.Run(0.5f);
		}

		[Fact]
		public void HeaderShowsThePlayerAndItsButtonsAndTheFooterChangeScene()
		{
			using (TestGame game = new TestGame())
			{
				BootToHome(game);
				GameData data = Singleton<GameDataManager>.Instance.GameData;
				data.money = 1234567;
				data.experience = 150;
				GameDataPlayer.DecreaceActionPoint(3);
				// One Step lets the header pick up the changed values.
				EngineRuntime.Step();
				string[] shown = new GameHost().Show().ToArray();
				Assert.Contains("_moneyText: 1,234,567", shown);
				// At 150 experience the header is expected to show level 2 with 150 remaining and
				// a gauge filled to 0.25.
				Assert.Contains("_levelText: 2", shown);
				Assert.Contains("_remainExperienceText: 次のレベルまで 150", shown);
				// 12 - 3 = 9 points left.
				Assert.Contains("_actionPointText: 9/12", shown);
				// Either 02:59 or 02:58 is accepted, in case a second passes before the check.
				Assert.Contains(shown, x => x == "_actionPointRemainTimeText: 02:59" || x == "_actionPointRemainTimeText: 02:58");
				Assert.Equal(0.25f, HomeHeaderPanel.Instance.transform.Find("_experienceGaugeImage").GetComponent<UnityEngine.UI.Image>().fillAmount);

				HomeMainPanel before = HomeMainPanel.Instance;
				HomeFooterPanel.Instance.OnTapHomeButton();
				// before == null waits until the old panel is destroyed, so Home was actually
				// reloaded.
				game.RunUntil(() => before == null && TestGame.IsLoaded("HomeMain") && !TestGame.SceneChangerIsBusy());
				foreach (SceneId scene in new[] { SceneId.Quest, SceneId.Character, SceneId.Shop, SceneId.Arena })
				{
					// Builds the method name from the scene, such as OnTapQuestButton, and returns
					// Home after each request.
					AssertRequests(game, "HomeFooterPanel", "OnTap" + scene + "Button", scene);
					GoHome(game);
				}
				new GameHost().Call("HomeHeaderPanel", "OnTapMenuButton");
				game.RunUntil(() => TestGame.IsLoaded("MenuMain") && !TestGame.SceneChangerIsBusy());
				Assert.True(MenuMain.Instance.gameObject.activeInHierarchy);
			}
		}

		[Fact]
		public void MainButtonsRequestTheirScenesAndTheTutorialPointsAtTheQuestIcon()
		{
			using (TestGame game = new TestGame())
			{
				BootToHome(game, tutorialFinished: false);
				// With the tutorial unfinished, the quest icon is moved under the tutorial panel's
				// area and the touch guard is on.
				Transform area = TutorialPanel.Instance.transform.Find("_tutorialArea");
				Assert.Same(area, HomeMainPanel.Instance.questIcon.transform.parent);
				Assert.True(TutorialPanel.Instance.transform.Find("_touchGuardView").gameObject.activeSelf);

				Singleton<GameDataManager>.Instance.GameData.tutorialFinished = true;
				GoHome(game);
				// After Home restarts with the flag set, the icon sits under the main panel again.
				Assert.Same(HomeMainPanel.Instance.transform, HomeMainPanel.Instance.questIcon.transform.parent);
				foreach (SceneId scene in new[] { SceneId.Quest, SceneId.Character, SceneId.Shop, SceneId.Arena })
				{
					AssertRequests(game, "HomeMainPanel", "OnTap" + scene + "Button", scene);
					GoHome(game);
				}
				AssertRequests(game, "HomeMainPanel", "OnTapAchivement", SceneId.Achivement);
			}
		}

		[Fact]
		public void InterstitialIsShownAndClosedOnHomeStartsWhoseRollIsWithinTheFrequency()
		{
			using (TestGame game = new TestGame())
			{
				BootToHome(game);
				// 21 Home starts in all: one from BootToHome plus 20 here.
				for (int i = 0; i < 20; i++)
				{
					GoHome(game);
				}
				EngineRuntime.Run(0.1f);
				// Each start logs its roll after "rand=" up to the next '<'.
				int[] rolls = game.Log.Where(x => x.Contains("OpenInterstitialAd (13%)")).Select(x => int.Parse(x.Split("rand=")[1].Split('<')[0])).ToArray();
				Assert.Equal(21, rolls.Length);
				// An ad is shown exactly when the roll is below 13, and each shown ad is closed.
				// The range 1..20 rules out all or none.
				int shown = rolls.Count(x => x < 13);
				Assert.InRange(shown, 1, 20);
				Assert.Equal(shown, game.Log.Count(x => x.Contains("interstitial ad (blank) shown")));
				Assert.Equal(shown, game.Log.Count(x => x.Contains("AdfurikunIntersAdClose")));
			}
		}

		[Fact]
		public void RewardAdOnYesPaysTheCoinsOnOkSavesBothSlotsAndWaitsOutTheCooldown()
		{
			using (TestGame game = new TestGame())
			{
				BootToHome(game);
				GameData data = Singleton<GameDataManager>.Instance.GameData;
				GameHost host = new GameHost();
				host.Call("HomeMainPanel", "OnTapAdvertiseButton");
				EngineRuntime.Run(0.5f);
				Assert.Equal("動画を見てコインをもらいますか？", Dialog());
				Answer(false);
				// Declining plays no reward video.
				Assert.DoesNotContain(game.Log, x => x.Contains("reward video"));

				host.Call("HomeMainPanel", "OnTapAdvertiseButton");
				EngineRuntime.Run(0.5f);
				Answer(true);
				// The amount is shown first, and money stays 500 until OK pays the 2000.
				Assert.Equal("2000コインを手に入れました！", Dialog());
				Assert.Equal(500, data.money);
				Answer(true);
				Assert.Equal(2500, data.money);
				Assert.Equal("Home", SoundManager.GetCurrentBgmId());
				foreach (int slot in new[] { 1, 2 })
				{
					// Both save slots, 1 and 2, are expected to hold the new money.
					Assert.Contains("\"money\": 2500", Singleton<GameDataManager>.Instance.LoadGameDataNo(slot));
				}
				// The cooldown ends 90 minutes after the payment, so it falls between now + 89 and
				// now + 90 minutes.
				Assert.InRange(DateTime.Parse(data.recoveryAdvertiseTime), DateTime.Now.AddMinutes(89), DateTime.Now.AddMinutes(90));
				Assert.False(HomeMainPanel.Instance.homeAdvertise.gameObject.activeSelf);

				GoHome(game);
				Assert.False(HomeMainPanel.Instance.homeAdvertise.gameObject.activeSelf);
				// With the time moved a second into the past, the next Home start shows the button
				// again.
				data.recoveryAdvertiseTime = DateTime.Now.AddSeconds(-1).ToString();
				GoHome(game);
				Assert.True(HomeMainPanel.Instance.homeAdvertise.gameObject.activeSelf);
			}
		}

		[Fact]
		public void RewardAdNotPreparedOrFailedShowsItsDialogAndPaysNothing()
		{
			using (TestGame game = new TestGame())
			{
				BootToHome(game);
				AdfuriMovieRewardManager manager = AdfuriMovieRewardManager.Instance;
				// The callback is wired by hand to the Home scene's handler. RequireReceiver makes
				// SendMessage log an error if nothing receives it.
				manager.callbackPlayAd = UnityEngine.Object.FindObjectOfType<SceneHome>().CallbackPlayAd;
				foreach (var status in new[] { AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared, AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying })
				{
					// Each status is sent with two empty strings and must show its own dialog.
					manager.gameObject.SendMessage("MovieRewardCallback", new ArrayList { status, "", "" }, SendMessageOptions.RequireReceiver);
					EngineRuntime.Run(0.5f);
					Assert.Equal(status == AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared ? "動画の準備ができていません。\nしばらくしてからお試しください。" : "動画を再生できませんでした。", Dialog());
					Answer(true);
				}
				// Neither outcome pays, so money stays at 500.
				Assert.Equal(500, Singleton<GameDataManager>.Instance.GameData.money);
			}
		}

		[Fact]
		public void RewardAmountFollowsTheChaptersClearedInOrder()
		{
			using (TestGame game = new TestGame())
			{
				BootToHome(game);
				HomeAdvertise advertise = HomeMainPanel.Instance.homeAdvertise;
				GameDataQuest.SetQuestProgress(2, 5, Difficulty.Normal, QuestStatus.Cleared);
				// With only area 2 cleared, the amount is 2000. Clearing area 1 as well gives
				// 4000, and all six areas give 35000.
				Assert.Equal(2000, advertise.returnGetMoneyAdvertise());
				GameDataQuest.SetQuestProgress(1, 5, Difficulty.Normal, QuestStatus.Cleared);
				Assert.Equal(4000, advertise.returnGetMoneyAdvertise());
				for (int area = 3; area <= 6; area++)
				{
					GameDataQuest.SetQuestProgress(area, 5, Difficulty.Normal, QuestStatus.Cleared);
				}
				Assert.Equal(35000, advertise.returnGetMoneyAdvertise());
			}
		}

		[Fact]
		public void SpendingActionPointsReplacesTheFullNotificationWhileTheSwitchIsOnAndCancelsItWhileOff()
		{
			using (TestGame game = new TestGame())
			{
				BootToHome(game);
				GameData data = Singleton<GameDataManager>.Instance.GameData;
				// Cleared so only notifications scheduled in this test are counted.
				EtceteraAndroid.scheduledNotifications.Clear();
				GameDataPlayer.DecreaceActionPoint(2);
				int first = data.localNotificationId;
				// The second spend replaces the first notification: exactly one is scheduled,
				// under a new id.
				GameDataPlayer.DecreaceActionPoint(3);
				AndroidNotificationConfiguration scheduled = EtceteraAndroid.scheduledNotifications.Values.Single();
				Assert.Same(scheduled, EtceteraAndroid.scheduledNotifications[data.localNotificationId]);
				Assert.NotEqual(first, data.localNotificationId);
				// Five points missing at 180 seconds each give 900 seconds, less up to 2 seconds
				// already passed.
				Assert.InRange(scheduled.secondsFromNow, 5 * 180 - 2, 5 * 180);
				Assert.Equal(new[] { "PRIVEREL", "行動力が全回復しました！" }, new[] { scheduled.title, scheduled.subtitle });

				data.APLocalPushFlag = false;
				// With the switch off, the next spend cancels the scheduled notification.
				GameDataPlayer.DecreaceActionPoint(1);
				Assert.Empty(EtceteraAndroid.scheduledNotifications);

				// Another pending notification (the sample scene's) outlives the replacement.
				int other = Prime31Manager.Instance.ScheduleLocalNotification(10, "体力回復", "体力が回復しました", "体力が回復した！");
				data.APLocalPushFlag = true;
				GameDataPlayer.DecreaceActionPoint(1);
				GameDataPlayer.DecreaceActionPoint(1);
				// After two spends with the switch on, the unrelated notification and the current
				// one both remain, keys in ascending order.
				Assert.Equal(new[] { other, data.localNotificationId }, EtceteraAndroid.scheduledNotifications.Keys.OrderBy(x => x));
			}
		}
	}
}
