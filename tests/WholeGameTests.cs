/*
 * Plays a fresh English game from boot to home by feeding the host scripted taps, drags and waits.
 * After each stage it asserts that the expected scene or saved state was reached. The run covers
 * logo, title, the prologue with its tutorial battle, a first quest, a weapon purchase and
 * equipping that weapon. It then boots again to check that the progress is still there. Run splits
 * one command string so each step executes in order against a single shared host.
 */
using System.Linq;
using CalviVio;
using Host;
using PRIVEREL;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class WholeGameTests
	{
		/// <summary>
		/// One host for the whole test, so every Run call issues its commands through the same
		/// session.
		/// </summary>
		private readonly GameHost _host = new GameHost();

		/// <summary>
		/// Host commands separated by ';', as typed into one host session.
		/// </summary>
		private void Run(string commands)
		{
			foreach (string line in commands.Split(';'))
			{
				_host.Execute(line.Trim());
			}
		}

		[Fact]
		public void ANewGameGoesThroughThePrologueTheTutorialBattleAQuestAShopPurchaseAndAnEquipmentChange()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				game.Boot();
				Run("wait 4; call LogoMainPanel OnTapScreen; wait 4; call TitleMainPanel OnTapScreen; wait 8; call AdventureMainPanel OnTapSkipButton; wait 8;"
					+ "call BattleUi OnTouchScreen; wait 1; call SceneBattle OnClickWeapon00; wait 2; call BattleUi OnTouchScreen; wait 1; call BattleUi OnTouchScreen; wait 1;"
					+ "call BattleUi OnTouchScreen; wait 1; call SceneBattle OnClickWeapon01; wait 2; call BattleUi OnTouchScreen; wait 1; call BattleUi OnTouchScreen; wait 1;"
					+ "call SceneBattle OnClickWeapon02; wait 3; call SceneBattle OnClickWeapon00; wait 3; call SceneBattle OnClickWeapon01; wait 3; call BattleUi OnTouchScreen; wait 10");
				Assert.Contains(game.Log, x => x.Contains("prologue_end"));
				Run("call AdventureMainPanel OnTapSkipButton; wait 8");
				Assert.True(TestGame.IsLoaded("HomeMain"));
				GameData data = Singleton<GameDataManager>.Instance.GameData;

				// Area 1, dungeon 1, Normal: down past two chests, right past the third, down to the goal.
				Run("call HomeMainPanel OnTapQuestButton; wait 4; tap QuestAreaContent; wait 1; tap QuestDungeonContent; wait 1; tap QuestDifficultyContent; wait 6;"
					+ "call AdventureMainPanel OnTapSkipButton; wait 6; drag MapController 0 -200; wait 2; call DialogPanel OnTapButtonOK; wait 1.5;"
					+ "drag MapController 0 -200; wait 2; call DialogPanel OnTapButtonOK; wait 1.5; drag MapController 200 0; wait 1.5; drag MapController 200 0; wait 1.5;"
					+ "drag MapController 200 0; wait 2; call DialogPanel OnTapButtonOK; wait 1.5; drag MapController 200 0; wait 1.5; drag MapController 0 -200; wait 2;"
					+ "call DialogPanel OnTapButtonOK; wait 6; call AdventureMainPanel OnTapSkipButton; wait 8; call DungeonResultMainPanel OnTapOK; wait 2;"
					+ "call DungeonResultChancePanel OnTapSkip; wait 5");
				Assert.True(TestGame.IsLoaded("QuestMain"));
				Assert.Equal(QuestStatus.Cleared, GameDataQuest.GetQuestStatus(1, 1, Difficulty.Normal));
				Assert.True(data.tutorialFinished);

				Run("call QuestAreaPanel OnTapBack; wait 5; call HomeFooterPanel OnTapShopButton; wait 5; call ShopMainPanel OnTapWeaponShopButton; wait 1;"
					+ "call ShopShelfPanel OnTapContent ShopShelfContent#0; wait 1; call ShopShelfPanel OnTapActionButton ShopShelfItemDetailWeapon; wait 2;"
					+ "call DialogPanel OnTapButtonOK; wait 1; call ShopShelfPanel OnTapBack; wait 1; call ShopMainPanel OnTapBackButton; wait 5");
				// The purchase is confirmed by finding the weapon with id 2, and Single throws if
				// there are none or several. Its guid is kept to check the equipped slot after the
				// reboot.
				Item knife = data.items.Single(x => x.itemType == (int)ItemType.Weapon && x.id == 2);

				// Opens the Weapon1 equipment slot and picks the first listed item; the final
				// assert expects this to put the knife in slotsGuid[0].
				Run("call HomeFooterPanel OnTapCharacterButton; wait 5; tap CharacterTopEquipmentContent@Weapon1; wait 1;"
					+ "call CharacterEquipmentPanel OnTapContent CharacterEquipmentContent#0; wait 1; call CharacterEquipmentDetailPanel OnTapContent; wait 1;"
					+ "call SceneCharacter OnClickBackButton; wait 5");
				Assert.True(TestGame.IsLoaded("HomeMain"));

				// After booting again, GameData is fetched anew so the asserts read the state seen
				// after the reboot, not the old object.
				game.Boot();
				data = Singleton<GameDataManager>.Instance.GameData;
				Assert.True(data.tutorialFinished);
				Assert.Equal(QuestStatus.Cleared, GameDataQuest.GetQuestStatus(1, 1, Difficulty.Normal));
				Assert.Equal(200, data.money);
				Assert.Equal(knife.guid, data.slotsGuid[0]);
			}
		}
	}
}
