/*
 * Drives the title screen through host calls, checking that its panel is active and its music is
 * playing. It then checks that the contact button opens exactly one mail link and that tapping the
 * screen leaves the title scene.
 */
using CalviVio;
using Host;
using PRIVEREL;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TitleTests
	{
		[Fact]
		public void TitleShowsPlaysItsMusicOpensTheMailerAndStartsHome()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				GameHost host = new GameHost();
				Assert.True(TitleMainPanel.Instance.gameObject.activeInHierarchy);
				Assert.Equal("Title", SoundManager.GetCurrentBgmId());

				host.Call("TitleMainPanel", "OnTapContactButton");
				Assert.Equal(new[] { "mailto:info@support.example" }, EngineRuntime.OpenedUrls);

				Singleton<GameDataManager>.Instance.GameData.tutorialFinished = true;
				RecorderScene.AddToTable("Home");
				host.Call("TitleMainPanel", "OnTapScreen");
				// The test steps the game until the recorder has seen a start call, instead of
				// checking right after the tap, before asserting that Title is gone.
				game.RunUntil(() => RecorderScene.Calls.Contains("start"));
				Assert.False(TestGame.IsLoaded("Title"));
			}
		}
	}
}
