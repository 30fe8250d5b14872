/*
 * Checks the save format and how boot recovers from it. A save goes to one of two slots as an
 * encrypted gameNN.dat, with chkNN.dat holding the CRC32 of those bytes as decimal text, and
 * PlayerPrefs "save_slot_no" records the slot. Each boot to the logo reloads from disk: a slot
 * whose check value does not match is skipped for the other, and when both fail a new game starts
 * with 500 money.
 */
using System.IO;
using System.Text;
using CalviVio;
using PRIVEREL;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SaveDataTests
	{
		private static GameDataManager Manager
		{
			get { return Singleton<GameDataManager>.Instance; }
		}

		[Fact]
		public void ASaveIsEncryptedWithItsCrcAndTheNextBootReadsItBack()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToLogo();
				Manager.GameData.money = 1234;
				Manager.SaveGameData();

				// A new game read neither slot and stays on slot 2, the last one tried.
				int slot = PlayerPrefs.GetInt("save_slot_no", 0);
				Assert.Equal(2, slot);
				// The slot number builds the file names, so slot 2 is game02.dat and chk02.dat.
				byte[] saved = File.ReadAllBytes(Path.Combine(game.DataPath, "game0" + slot + ".dat"));
				// No plain field name in the bytes shows the file is not stored as readable text.
				Assert.DoesNotContain("money", Encoding.UTF8.GetString(saved));
				// The check file holds the CRC32 of the encrypted bytes, not of the plain data.
				Assert.Equal(new CRC32().Calc(saved).ToString(), File.ReadAllText(Path.Combine(game.DataPath, "chk0" + slot + ".dat")));

				game.BootToLogo();
				Assert.Equal(1234, Manager.GameData.money);
				// Three battle slots come back after the reload.
				Assert.Equal(3, Manager.BattleSlots.Length);
			}
		}

		[Fact]
		public void ASlotWhoseCrcDoesNotMatchFallsBackToTheOtherAndBothBadMakeANewGame()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToLogo();
				Manager.GameData.money = 1111;
				Manager.SaveGameData();
				Manager.GameData.money = 2222;
				Manager.SaveGameData();
				// Saves alternate slots: the first went to slot 2 with 1111, and the second to
				// slot 1 with 2222.
				Assert.Equal(1, PlayerPrefs.GetInt("save_slot_no", 0));

				// A check value of "1" no longer matches slot 1's data, so the boot falls back to
				// slot 2 and its 1111.
				File.WriteAllText(Path.Combine(game.DataPath, "chk01.dat"), "1");
				game.BootToLogo();
				Assert.Equal(1111, Manager.GameData.money);

				File.WriteAllText(Path.Combine(game.DataPath, "chk02.dat"), "1");
				game.BootToLogo();
				// With both slots failing their check, a new game starts with its default 500
				// money.
				Assert.Equal(500, Manager.GameData.money);
			}
		}
	}
}
