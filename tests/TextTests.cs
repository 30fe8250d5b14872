/*
 * Boots a test game with Japanese as the device language and checks that text lookups follow that
 * language unless a language column is named, and that unknown ids fail softly.
 */
using CalviVio;
using PRIVEREL;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TextTests
	{
		[Fact]
		public void TextsComeInTheDeviceLanguageAndAMissingTextIsEmptyWithAWarning()
		{
			using (TestGame game = new TestGame(SystemLanguage.Japanese))
			{
				game.BootToLogo();
				MasterDataText texts = Singleton<MasterDataText>.Instance;

				Assert.Equal("行動力が全回復しました！", texts.GetLocalizedTextFromCurrentLanguage(TextId.LocalNotificationMessage));
				Assert.Equal("Your action points are full!", texts.GetLocalizedText(TextId.LocalNotificationMessage, LanguageColumnId.English));
				// An id with no row returns an empty string instead of throwing, and the logged
				// warning names the missing index.
				Assert.Equal(string.Empty, texts.GetLocalizedTextFromCurrentLanguage((TextId)999999));
				Assert.Contains(game.Log, x => x.StartsWith("Warning") && x.Contains("index:999999"));
			}
		}
	}
}
