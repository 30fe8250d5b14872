/*
 * Checks the SceneChanger on a recording scene that logs its load, loaded and start calls.
 * Arguments set beforehand are joined ahead of those given with the request and passed to the new
 * scene, and the old scene and its additive content scene are unloaded before the new one starts.
 */
using System.Linq;
using PRIVEREL;
using Xunit;

namespace Tests
{
	public class SceneChangerTests
	{
		[Fact]
		public void ChangeUnloadsTheOldScenesKeepsResidentAndLoadsBeforeItStarts()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				RecorderScene.AddToTable("Home");

				// Arguments from SetArgs come first in what the scene receives, so it gets x, then
				// a and 2.
				SceneChanger.Instance.SetArgs(new object[] { "x" });
				SceneChanger.Instance.ChangeRequest(SceneId.Home, FadeId.None, false, true, true, new object[] { "a", 2 });
				game.RunUntil(() => RecorderScene.Calls.Contains("start"));

				// The scene is loaded and reports loaded before it is started, and the flags and
				// arguments reach its load call.
				Assert.Equal(new[] { "load title=False resident=True args=x,a,2", "loaded", "start" }, RecorderScene.Calls);
				Assert.False(TestGame.IsLoaded("Title"));
				// After the change both the additive scene table and the pending arguments are
				// left empty.
				Assert.Empty(SceneChanger.AdditiveScenes);
				Assert.Empty(SceneChanger.Instance.SceneChangeArgs);
			}
		}

		[Fact]
		public void TheContentSceneOfAnInitIsRegisteredAndUnloadedWithIt()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				// Booting to the title registers TitleMain as the only additive scene, held as its
				// SceneTitle.
				Assert.Equal(new[] { "TitleMain" }, SceneChanger.AdditiveScenes.Keys.ToArray());
				Assert.IsType<SceneTitle>(SceneChanger.AdditiveScenes["TitleMain"]);
				HomeTests.GoHome(game);
				Assert.False(TestGame.IsLoaded("TitleMain"));
				// Going home unloads TitleMain and leaves HomeMain as the only registered additive
				// scene.
				Assert.Equal(new[] { "HomeMain" }, SceneChanger.AdditiveScenes.Keys.ToArray());
			}
		}
	}
}
