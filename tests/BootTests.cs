/*
 * On a first boot with English as the system language, GameDataManager makes a new game with 500
 * money, level 1 and weapons 1, 24 and 47. Resident replaces AppBoot, and its font, weapon sprites
 * and a SimpleDialog are ready by the logo.
 */
using System.Linq;
using CalviVio;
using PRIVEREL;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BootTests
	{
		[Fact]
		public void FirstBootMakesANewGameLoadsResidentAndChangesToLogo()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				game.BootToLogo();

				GameData data = Singleton<GameDataManager>.Instance.GameData;
				Assert.Equal(500, data.money);
				Assert.Equal(1, data.level);
				Assert.Equal(new[] { 1, 24, 47 }, data.items.Select(x => x.id).ToArray());
				Assert.True(TestGame.IsLoaded("Resident"));
				Assert.False(TestGame.IsLoaded("AppBoot"));
				Assert.Equal(Language.en, Singleton<LanguageManager>.Instance.Current);
				Assert.Equal("NotoSansCJKjp-Regular", ResidentResourceManager.Instance.FontData.name);
				Assert.NotNull(ResidentResourceManager.Instance.GetWeaponSprite(24));
				Assert.NotNull(Object.FindObjectOfType<SimpleDialog>());
			}
		}
	}
}
