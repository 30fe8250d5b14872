/*
 * Drives the character screen. OpenCharacter boots to the title, lets a test change the save
 * through GameDataManager, then requests the Character scene and waits for CharacterMain. Tests
 * tap or call named objects through GameHost and read the screen as GameHost.Show lines of the
 * form "name: text". Saved builds a new GameDataManager, so checks on it see what that manager
 * loads rather than the live instance; ChangeItemSlot is also tested directly for swaps and locked
 * slots.
 */
using System;
using System.Linq;
using Host;
using PRIVEREL;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CharacterTests
	{
		/// <summary>
		/// From the title, with the save prepared, to the character screen.
		/// </summary>
		private static void OpenCharacter(TestGame game, Action<GameDataManager> prepare = null)
		{
			game.BootToTitle();
			prepare?.Invoke(GameDataManager.Instance);
			SceneChanger.Instance.ChangeRequest(SceneId.Character, SubSceneId.None);
			// Waits for both the CharacterMain scene and an idle SceneChanger before a test taps
			// anything.
			game.RunUntil(() => TestGame.IsLoaded("CharacterMain") && !TestGame.SceneChangerIsBusy());
		}

		private static bool Shown(string line)
		{
			// Matches a whole shown line, so "_speedText: 15" does not match "_speedText: 150".
			return new GameHost().Show().Contains(line);
		}

		private static void Call(string type, string method, params string[] args)
		{
			new GameHost().Call(type, method, args);
		}

		/// <summary>
		/// The ids of the listed items, in tile order.
		/// </summary>
		private static int[] ListedIds()
		{
			return UnityEngine.Object.FindObjectsOfType<CharacterEquipmentContent>().Select(x => x.item.id).ToArray();
		}

		private static void SortBy(string label)
		{
			// Each tap moves to the next sort; no tap is made if the label is already shown, and
			// the loop keeps tapping until it appears.
			while (!Shown("_sortText: " + label))
			{
				Call("CharacterEquipmentPanel", "OnTapSwitchSort");
			}
		}

		private static GameData Saved()
		{
			return new GameDataManager().GameData;
		}

		[Fact]
		public void OpeningShowsParametersWithBonusesTheTilesAndTheTutorialOnlyOnTheFirstVisit()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				// The ring goes into accessory slot 1. Worked HP: 100 x 1.01 = 101, x 1.10 =
				// 111.1, shown as 111.
				OpenCharacter(game, m => m.SetAccessorySlotGuid(1, m.AddAccessoryData(1, 1).guid));
				// Adventurer Lv1 100 HP, job skill all +1 %, ruby ring +10 %.
				Assert.True(Shown("_hitpointText: 111"));
				Assert.True(Shown("_attackText: 10") && Shown("_levelText: LV1") && Shown("_jobNameText: Adventurer"));
				Assert.True(Shown("Weapon3Level: Lv1") && Shown("Accessory1RareText: Ⅰ") && !Shown("Weapon4Level: Lv1"));
				Assert.True(Shown("TutrialText: On the character screen you change your equipment and job."));
				// Five taps go through pages 2 to 6; the seventh tap below closes the tutorial.
				for (int page = 2; page <= 6; page++)
				{
					Call("CharacterTutorialPanel", "tutrialButton");
				}
				Assert.True(Shown("TutrialText: Tap a pet frame to see that pet's abilities."));
				Call("CharacterTutorialPanel", "tutrialButton");
				Assert.DoesNotContain(new GameHost().Show(), x => x.StartsWith("TutrialText"));

				// Opening the screen a second time must not show the tutorial again.
				SceneChanger.Instance.ChangeRequest(SceneId.Character, SubSceneId.None);
				game.RunUntil(() => TestGame.IsLoaded("CharacterMain") && !TestGame.SceneChangerIsBusy());
				Assert.DoesNotContain(new GameHost().Show(), x => x.StartsWith("TutrialText"));
			}
		}

		[Fact]
		public void AWeaponChosenForASlotShowsBeforeAndAfterTakesTheSlotAndIsSaved()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				string knife = null;
				OpenCharacter(game, m => knife = m.AddWeaponData(2, 1).guid);
				new GameHost().Tap("CharacterTopEquipmentContent@Weapon1");
				// Four weapons: the three a new game starts with plus the added one.
				Assert.True(Shown("InventoryText: 4/1998"));
				// Sorting by rarity puts the added weapon first, as tile #0.
				SortBy("Rarity");
				Call("CharacterEquipmentPanel", "OnTapContent", "CharacterEquipmentContent#0");
				Assert.True(Shown("_ItemName: Silver knife") && Shown("_ItemStatus: 10 → 18"));

				Call("CharacterEquipmentDetailPanel", "OnTapContent");
				Assert.True(Shown("Weapon1RareText: Ⅲ"));
				// Slot 1 is index 0 of slotsGuid.
				Assert.Equal(knife, Saved().slotsGuid[0]);
			}
		}

		[Fact]
		public void ArmorAndAnOpenedAccessorySlotTakeTheChosenItemAndALockedSlotCannotBeUsed()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				OpenCharacter(game, m => { m.AddArmorData(2, 1); m.AddAccessoryData(2, 1); });
				new GameHost().Tap("CharacterTopEquipmentContent@Armor");
				Call("CharacterEquipmentPanel", "OnTapContent", "CharacterEquipmentContent#0");
				Assert.True(Shown("_ItemName: Iron armor") && Shown("_ItemStatus: 9"));
				Call("CharacterEquipmentDetailPanel", "OnTapContent");

				// Accessory slot 4 opens no list, while slot 2 opens one with the one accessory.
				new GameHost().Tap("CharacterTopEquipmentContent@Accessory4");
				Assert.False(Shown("InventoryText: 1/999"));
				new GameHost().Tap("CharacterTopEquipmentContent@Accessory2");
				Assert.True(Shown("InventoryText: 1/999"));
				Call("CharacterEquipmentPanel", "OnTapContent", "CharacterEquipmentContent#0");
				Call("CharacterEquipmentDetailPanel", "OnTapContent");
				Assert.True(Shown("ArmorRareText: Ⅱ") && Shown("Accessory2RareText: Ⅱ") && Shown("_speedText: 15"));
				GameData saved = Saved();
				// The save refers to equipped items by guid, so the ids are found through items.
				Assert.Equal(2, saved.items.First(x => x.guid == saved.armorGuid).id);
				Assert.Equal(2, saved.items.First(x => x.guid == saved.accessories[1].guid).id);
			}
		}

		[Fact]
		public void AnOpenJobBecomesCurrentWithItsCharacterSkillsAndParametersAndALockedJobIsIgnored()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				OpenCharacter(game, m =>
				{
					// Progress in area 2 opens the Dancer; the Pirate stays locked, so choosing it
					// leaves the Adventurer in place.
					QuestProgress area2 = new QuestProgress { areaId = 2, dungeonId = 1 };
					area2.SetStatus(Difficulty.Normal, QuestStatus.New);
					m.GameData.questProgresses.Add(area2);
					// 300 job experience is shown below as Job Lv3 of 600 JP.
					GameDataJob.GetJobStatus(Job.Dancer).jobExperience = 300;
				});
				Call("CharacterJobPanel", "OnTapOpneButton");
				Call("CharacterSelectJob@Pirate", "OnTapSelectJob");
				Assert.Equal(Job.Adventurer, GameDataJob.GetCurrentJob());

				Call("CharacterSelectJob@Dancer", "OnTapSelectJob");
				Assert.Equal(Job.Dancer, GameDataJob.GetCurrentJob());
				Assert.Equal("dancerbattle", CharacterView.Instance.GetComponentInChildren<SkeletonGraphic>().Skeleton.Data.name);
				// Dancer Lv1 90 HP and 14 speed, job level 3: speed +9 %.
				Assert.True(Shown("_jobNameText: Dancer") && Shown("_hitpointText: 90") && Shown("_speedText: 15"));
				Assert.True(Shown("_jobLvText: Job Lv3") && Shown("_jobPointText: (JP 300/600)") && Shown("Skill1Name: Speed +3%"));
				// At job level 3 the stars of skills 1 to 3 are on and skill 4's is off.
				Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(1, 4).Select(n => JobSKLlistPanel.Instance.transform.Find("Skill" + n + "/Skill" + n + "Star").gameObject.activeSelf));
			}
		}

		[Fact]
		public void AtPlayerLevelTwoAChangedJobShowsItsParametersForThatLevel()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				OpenCharacter(game, m =>
				{
					// 100 experience makes the player LV2, and progress in area 6 opens the
					// Knight.
					m.GameData.experience = 100;
					QuestProgress area6 = new QuestProgress { areaId = 6, dungeonId = 1 };
					area6.SetStatus(Difficulty.Normal, QuestStatus.New);
					m.GameData.questProgresses.Add(area6);
				});
				Call("CharacterJobPanel", "OnTapOpneButton");
				Call("CharacterSelectJob@Knight", "OnTapSelectJob");
				// Knight Lv1 120 HP, 40 BP, 10 attack, 14 defence, 8 speed, and each level +20, +10, +2, +2, +2; defence +3 % keeps 16.
				Assert.True(Shown("_levelText: LV2") && Shown("_jobNameText: Knight") && Shown("_hitpointText: 140") && Shown("_battlepointText: 50"));
				Assert.True(Shown("_attackText: 12") && Shown("_defenceText: 16") && Shown("_speedText: 10"));
			}
		}

		[Fact]
		public void TappingAPetTileShowsItsNameLevelKindIntervalAndPower()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				OpenCharacter(game, m => m.AddPet((PetId)2));
				new GameHost().Tap("CharacterTopEquipmentContent@Pet2");
				Assert.True(Shown("petNameText: Name: Unicorn") && Shown("petLevel: Lv1") && Shown("petKindText: Kind: Healer"));
				Assert.True(Shown("petATKText: Attack interval: 4s") && Shown("petPowerText: Power: 11"));
			}
		}

		[Fact]
		public void BackSavesAndRequestsHome()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				OpenCharacter(game);
				RecorderScene.AddToTable("Home");
				Call("SceneCharacter", "OnClickBackButton");
				game.RunUntil(() => RecorderScene.Calls.Contains("start"));
				// Back stores showCharacterDialog as true in the save before Home starts.
				Assert.True(Saved().showCharacterDialog);
			}
		}

		[Fact]
		public void ASlottedItemChosenForAnotherSlotSwapsAndALockedAccessorySlotRefuses()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				GameData data = GameDataManager.Instance.GameData;
				string[] weapons = data.slotsGuid.Take(3).ToArray();
				// Putting the third weapon into slot 1 swaps it with the weapon that was there, so
				// the first and third guids trade places.
				GameDataEquipment.ChangeItemSlot(1, GameDataManager.Instance.GetItem(weapons[2]));
				Assert.Equal(new[] { weapons[2], weapons[1], weapons[0] }, data.slotsGuid.Take(3));

				Item potion = GameDataManager.Instance.AddComsumeItemData(1, 3);
				GameDataEquipment.ChangeItemSlot(2, potion);
				// A consumable in a slot is shown with its count, here 3.
				Assert.Equal("×3", GameDataEquipment.GetLastConsumeItem(ItemType.Consume, potion.guid));

				Item ring = GameDataManager.Instance.AddAccessoryData(1, 1);
				Item boots = GameDataManager.Instance.AddAccessoryData(2, 1);
				GameDataEquipment.ChangeItemSlot(1, ring);
				GameDataEquipment.ChangeItemSlot(2, boots);
				// The ring, already in slot 1, chosen for slot 2 swaps with the boots there.
				GameDataEquipment.ChangeItemSlot(2, ring);
				Assert.Equal(new[] { boots.guid, ring.guid }, data.accessories.Take(2).Select(x => x.guid));
				// Accessory slot 3 refuses the boots, so its guid stays empty.
				GameDataEquipment.ChangeItemSlot(3, boots);
				Assert.Equal("", data.accessories[2].guid);
			}
		}

		[Fact]
		public void WeaponsSortByRarityLevelTimeGotAndKind()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				OpenCharacter(game, m =>
				{
					m.AddWeaponData(2, 1);
					m.AddWeaponData(25, 3);
					// Got one minute apart, in the order 47, 24, 1, 25, 2.
					int[] got = { 47, 24, 1, 25, 2 };
					// Each item's getTime is now plus its index in got, in minutes, so weapon 2 is
					// the newest and weapon 47 the oldest.
					m.GameData.items = m.GameData.items.Select(x => { x.getTime = DateTime.Now.AddMinutes(Array.IndexOf(got, x.id)); return x; }).ToList();
				});
				new GameHost().Tap("CharacterTopEquipmentContent@Weapon1");
				SortBy("Rarity");
				Assert.Equal(new[] { 2, 25, 1, 24, 47 }, ListedIds());
				SortBy("Level");
				// By level, weapon 25 at level 3 comes first.
				Assert.Equal(new[] { 25, 2, 1, 24, 47 }, ListedIds());
				SortBy("Newest");
				Assert.Equal(new[] { 2, 25, 1, 24, 47 }, ListedIds());
				SortBy("Kind");
				Assert.Equal(new[] { 2, 1, 25, 24, 47 }, ListedIds());
			}
		}

		[Fact]
		public void AConsumableTileHidesItsStatusAfterAResort()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				OpenCharacter(game, m => m.AddComsumeItemData(1, 3));
				new GameHost().Tap("CharacterTopEquipmentContent@Weapon1");
				SortBy("Kind");
				// Three weapons with their attack; the potion's status panel is hidden with its text.
				Assert.Equal(Enumerable.Repeat("_itemStatusText: ATK 10", 3), new GameHost().Show().Where(x => x.StartsWith("_itemStatusText")));
			}
		}

		[Fact]
		public void DraggingTheListBringsInTheItemsPastItsThirtyTiles()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				OpenCharacter(game, m =>
				{
					// 35 added knives plus the three starter weapons push the potion past the
					// first thirty tiles.
					for (int i = 0; i < 35; i++)
					{
						m.AddWeaponData(1, 1);
					}
					m.AddComsumeItemData(1, 3);
				});
				new GameHost().Tap("CharacterTopEquipmentContent@Weapon1");
				Assert.False(Shown("_itemLevelText: ×3"));
				// The drag scrolls the list, and 1 s lets it settle before the potion's "×3" line
				// is checked.
				new GameHost().Drag("ScrollRect", 0, 2000);
				EngineRuntime.Run(1f);
				Assert.True(Shown("_itemLevelText: ×3"));
			}
		}

		[Fact]
		public void ALevelNineJobAddsItsBonusToTheCurrentJobAndAccessoryRatesAddUp()
		{
			using (TestGame game = new TestGame(SystemLanguage.English))
			{
				OpenCharacter(game, m =>
				{
					GameDataJob.GetJobStatus(Job.Princess).jobExperience = 3600;
					m.SetAccessorySlotGuid(1, m.AddAccessoryData(1, 1).guid);
					// Two accessories are equipped so their rates, 10 % and 5 %, are added before
					// they multiply the HP.
					m.SetAccessorySlotGuid(2, m.AddAccessoryData(3, 1).guid);
				});
				// 100 HP × (100 + 1 + 27) % = 128, then × (100 + 10 + 5) % = 147.
				Assert.True(Shown("_hitpointText: 147") && Shown("_attackText: 10") && Shown("_speedText: 10"));
			}
		}
	}
}
