/*
 * Tests the menu scene's panels, links, sound and notification options and store handling through
 * GameHost calls by type and method name. It reuses HomeTests to boot to Home and to read and
 * answer dialogs. Open calls a button and returns the single PanelBase left active, so each step
 * checks which panel replaced the last.
 */
using System.IO;
using System.Linq;
using CalviVio;
using Host;
using PRIVEREL;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuTests
	{
		/// <summary>
		/// xUnit creates a new class instance for each test, so each test gets its own host.
		/// </summary>
		private readonly GameHost _host = new GameHost();

		private static void BootToMenu(TestGame game)
		{
			HomeTests.BootToHome(game);
			HomeHeaderPanel.Instance.OnTapMenuButton();
			EngineRuntime.Step();
			game.RunUntil(() => TestGame.IsLoaded("MenuMain") && !TestGame.SceneChangerIsBusy());
		}

		/// <summary>
		/// Calls a button and returns the name of the one panel shown afterwards.
		/// </summary>
		private string Open(string type, string method)
		{
			_host.Call(type, method);
			// Single throws unless exactly one panel exists, so this also checks that the previous
			// panel closed.
			return Object.FindObjectsOfType<PanelBase>().Single().name;
		}

		[Fact]
		public void EachPanelOpensAndReturnsAndTheLinksOpenTheirUrls()
		{
			using (TestGame game = new TestGame())
			{
				BootToMenu(game);
				Assert.Equal("MainMenuObject", Object.FindObjectsOfType<PanelBase>().Single().name);
				Assert.Contains("MenuText: よくある質問", _host.Show());
				Assert.Equal("FAQObject", Open("MenuMain", "OnTapFAQButtonInMenu"));
				string[] shown = _host.Show().ToArray();
				// 15 is the length of "_FAQTitleText: ".
				Assert.Equal(new[] { "行動力はどうすれば回復しますか？", "コインを増やすには？", "データはどこに保存されますか？" }, shown.Where(x => x.StartsWith("_FAQTitleText")).Select(x => x.Substring(15)));
				Assert.Contains("_FAQAnsText: 3分ごとに1ポイント回復します。", shown);
				_host.Call("MenuFAQButton", "FAQButtonON");
				// Once expanded, the FAQ button's preferred height is expected to be 350.
				Assert.Equal(250 + 50 * 2, Object.FindObjectOfType<MenuFAQButton>().GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight);
				Assert.Equal("MainMenuObject", Open("SceneMenu", "OnTapReturnButtonInAther"));

				Assert.Equal("OptionObject", Open("MenuMain", "OnTapOptionButtonInMenu"));
				Assert.Equal("MainMenuObject", Open("MenuOPtion", "OnTapReturnButtonInAther"));
				Assert.Equal("AchivementDisp", Open("MenuMain", "OnTapAchivementButtonInMenu"));
				Assert.Equal("MainMenuObject", Open("SceneMenu", "OnTapReturnButtonInAther"));
				Assert.Equal("DevelopObject", Open("MenuMain", "OnTapDevelopButtonInMenu"));
				Assert.Equal("LawObject", Open("MenuDevelop", "OnTapLawButtonInDevelop"));
				Assert.Equal("DevelopObject", Open("MenuDevelop", "OnTapDevelopButtonInLaw"));
				Assert.Equal("MainMenuObject", Open("MenuDevelop", "OnTapReturnButtonInAther"));

				Assert.Equal("FriendObject", Open("MenuMain", "OnTapFriendButtonInMenu"));
				_host.Call("MenuFriend", "OnTapLineButton");
				EngineRuntime.Run(0.5f);
				Assert.Equal("LINEを開きますか？", HomeTests.Dialog());
				// Declining the first prompt opens nothing. The four accepted links and the policy
				// button then open five URLs in this order.
				HomeTests.Answer(false);
				foreach (string method in new[] { "OnTapLineButton", "OnTapTwitterButton", "OnTapFaceBooksButton", "OnTapMailerButton" })
				{
					_host.Call("MenuFriend", method);
					EngineRuntime.Run(0.5f);
					HomeTests.Answer(true);
				}
				Assert.Equal("MainMenuObject", Open("MenuFriend", "OnTapReturnButtonInAther"));
				_host.Call("MenuMain", "OnTapPolicyButtonInMenu");
				Assert.Equal(new[] { "line://msg/", "https://twitter.com/", "https://ja-jp.facebook.com/", "mailto:", "http://www.evvitec.example/kiyaku" }, EngineRuntime.OpenedUrls);

				_host.Call("MenuMain", "OnTapHomeButtonInMenu");
				game.RunUntil(() => TestGame.IsLoaded("HomeMain") && !TestGame.IsLoaded("MenuMain"));
			}
		}

		[Fact]
		public void UnderEnglishTheLabelsAreInEnglish()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				BootToMenu(game);
				Assert.Equal(new[] { "FAQ", "Home", "Options", "Tell a friend", "Terms of use", "Developer", "Achievements" },
					_host.Show().Where(x => x.StartsWith("MenuText: ")).Select(x => x.Substring(10)));
			}
		}

		[Fact]
		public void SoundButtonsStepAndClampTheVolumesAndTheSwitchSetsTheApNotificationFlag()
		{
			using (TestGame game = new TestGame())
			{
				BootToMenu(game);
				GameData data = Singleton<GameDataManager>.Instance.GameData;
				_host.Call("MenuMain", "OnTapOptionButtonInMenu");
				Assert.Equal(1f, data.BGMvolume);
				// Adding at the maximum keeps 1.
				_host.Call("MenuSound", "VoiceVoladd");
				Assert.Equal(1f, data.SEvolume);
				for (int i = 0; i < 3; i++)
				{
					_host.Call("MenuSound", "VoiceVolmin");
				}
				// Three steps down give 0.7, compared to 3 decimals.
				Assert.Equal(0.7f, data.SEvolume, 3);
				for (int i = 0; i < 11; i++)
				{
					// Eleven steps down from 1 stop at 0, and the playing BGM follows.
					_host.Call("MenuSound", "BGMVolmin");
				}
				Assert.Equal(0f, data.BGMvolume);
				Assert.Equal(0f, SoundManager.GetCurrentBgmAudioObject().volume);
				_host.Call("MenuSound", "BGMVoladd");
				// One step up from 0 gives 0.1.
				Assert.Equal(0.1f, SoundManager.GetVolumeBgm(), 3);

				Assert.True(data.APLocalPushFlag);
				// Slider value 1 turns notifications off and shows the matching label; 0 turns
				// them back on.
				_host.Call("Slider@APHealSlider", "set_value", "1");
				Assert.False(data.APLocalPushFlag);
				Assert.Contains("APHealText: 通知しない", _host.Show());
				_host.Call("Slider@APHealSlider", "set_value", "0");
				Assert.True(data.APLocalPushFlag);
			}
		}

		[Fact]
		public void StoreButtonShowsNotAvailableUntilTheStoreIsSetUp()
		{
			using (TestGame game = new TestGame())
			{
				BootToMenu(game);
				_host.Call("MenuMain", "OnTapDevelopButtonInMenu");
				_host.Call("MenuDevelop", "OnTapStoreButton");
				EngineRuntime.Run(0.5f);
				// Without setup, a dialog is shown and no store is opened.
				Assert.Equal("この端末ではストアを利用できません。", HomeTests.Dialog());
				HomeTests.Answer(true);
				Assert.DoesNotContain(game.Log, x => x.Contains("OpenStore"));
				try
				{
					// The static flag is restored in finally so other tests see it off.
					AppC.SetUp = true;
					_host.Call("MenuDevelop", "OnTapStoreButton");
					Assert.Contains("Log: AppC: item store view opened (it shows nothing here)", game.Log);
				}
				finally
				{
					AppC.SetUp = false;
				}
			}
		}

		[Fact]
		public void StoreCountsAreGrantedOnOkLoweredAndSavedAndNothingWithoutACount()
		{
			using (TestGame game = new TestGame())
			{
				BootToMenu(game);
				GameDataManager manager = Singleton<GameDataManager>.Instance;
				int items = manager.GameData.items.Count;
				// A typed command does not reach the store's count setter.
				Assert.Throws<System.ArgumentException>(() => _host.Call("ItemStoreManager", "SetItemCountFromGroupID", "itemgroup_002", "2"));
				EngineRuntime.Run(0.5f);
				Assert.False(SimpleDialog.Instance.isActiveDialog);

				AppC.ItemStore.SetItemCount("itemgroup_003", 2);
				AppC.ItemStore.SetItemCount("itemgroup_001", 1);
				EngineRuntime.Run(0.5f);
				// The single count for itemgroup_001 is announced first, then itemgroup_003 with
				// its two kinds, each twice.
				Assert.Equal("ミスリルナイフを1個受け取りました。", HomeTests.Dialog());
				HomeTests.Answer(true);
				Assert.Equal("ミスリルアックスを2個、ミスリルアーマーを2個受け取りました。", HomeTests.Dialog());
				HomeTests.Answer(true);
				// Both counts drop to 0 once granted.
				Assert.Equal(0, AppC.ItemStore.GetItemCount("itemgroup_003"));
				Assert.Equal(0, AppC.ItemStore.GetItemCount("itemgroup_001"));
				Assert.False(SimpleDialog.Instance.isActiveDialog);

				// Reloading the save shows the granted items were saved, in order after the
				// earlier ones.
				manager.LoadGameData(true);
				var granted = manager.GameData.items.Skip(items).Select(x => (ItemType)x.itemType + " " + x.id);
				Assert.Equal(new[] { "Weapon 17", "Weapon 61", "Armor 14", "Weapon 61", "Armor 14" }, granted);
			}
		}
	}
}
