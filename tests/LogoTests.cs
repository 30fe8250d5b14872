/*
 * Checks the logo scene's timing and tap handling by reading the panel's private view objects and
 * the scene changer state.
 */
using PRIVEREL;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LogoTests
	{
		private static bool Shows(string view)
		{
			// Reads a private GameObject field of the panel by name.
			GameObject gameObject = (GameObject)typeof(LogoMainPanel).GetField(view, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(LogoMainPanel.Instance);
			return gameObject.activeSelf;
		}

		[Fact]
		public void FirstLogoThenDeveloperLogoThenTitleAfterTheDisplayTime()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToLogo();
				EngineRuntime.Run(1f);
				Assert.True(Shows("_evvitecView"));
				Assert.False(Shows("_developerView"));

				// A tap during the first logo is ignored.
				LogoMainPanel.Instance.OnTapScreen();
				// At 3.5 seconds the second view replaces the first while the Logo scene stays
				// loaded.
				EngineRuntime.Run(2.5f);
				Assert.False(Shows("_evvitecView"));
				Assert.True(Shows("_developerView"));
				Assert.True(TestGame.IsLoaded("Logo"));

				game.RunUntil(() => TestGame.IsLoaded("Title"), 5f);
				Assert.False(TestGame.IsLoaded("Logo"));
			}
		}

		[Fact]
		public void ATapOnTheDeveloperLogoChangesToTitleAtOnceAndOnlyOnce()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToLogo();
				EngineRuntime.Run(3.1f);
				new Host.GameHost().Call("LogoMainPanel", "OnTapScreen");
				Assert.True(TestGame.SceneChangerIsBusy());
				// This second tap comes while the change runs and must yield no second change and
				// no rejection message.
				new Host.GameHost().Call("LogoMainPanel", "OnTapScreen");

				game.RunUntil(() => !TestGame.SceneChangerIsBusy(), 5f);
				Assert.True(TestGame.IsLoaded("TitleMain"));
				Assert.Single(game.Log.FindAll(x => x.Contains("changed : False")));
				Assert.DoesNotContain(game.Log, x => x.Contains("requested while a change is running"));
			}
		}
	}
}
