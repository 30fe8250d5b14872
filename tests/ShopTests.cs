/*
 * Drives the shop through its real panels: the main panel picks a shelf, shelf tiles open detail
 * views, and their action buttons buy, sell, power up, evolve or barter. Act taps a tile and then
 * the button of the detail view of the same content type, and CloseDialog dismisses any result
 * dialog. Saved reloads the game data from disk, so the values it reads are what was saved, and
 * Data then points at the reloaded copy. Field reads private UI fields by reflection, and Weapon
 * and ReachArea set up owned weapons and reached areas directly in the game data.
 */
using System.Linq;
using CalviVio;
using Host;
using PRIVEREL;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ShopTests
	{
		private static GameData Data
		{
			get { return Singleton<GameDataManager>.Instance.GameData; }
		}

		private static ShopShelfPanel Shelf
		{
			get { return ShopShelfPanel.Instance; }
		}

		/// <summary>
		/// From the title to the shop's main panel, with money to spend.
		/// </summary>
		private static void OpenShop(TestGame game, int money = 100000)
		{
			game.BootToTitle();
			Data.money = money;
			SceneChanger.Instance.ChangeRequest(SceneId.Shop);
			// Waits both for the shop panel to exist and for the changer to finish, so taps do not
			// land during the fade.
			game.RunUntil(() => Object.FindObjectOfType<ShopMainPanel>() != null && !TestGame.SceneChangerIsBusy());
		}

		private static ShopShelfContent[] Tiles()
		{
			return Object.FindObjectsOfType<ShopShelfContent>();
		}

		private static ShopShelfContent Tile(int itemId)
		{
			// Throws when no tile on the current page has that id.
			return Tiles().First(x => x.itemId == itemId);
		}

		/// <summary>
		/// Taps a tile, then the action button of the detail view it opened; closes the dialog.
		/// </summary>
		private static void Act(ShopShelfContent tile)
		{
			Shelf.OnTapContent(tile);
			// Several detail views can exist at once, so the one matching the tile's content type
			// is picked.
			Shelf.OnTapActionButton(Object.FindObjectsOfType<ShopShelfItemDetail>().First(x => x.shopContentType == tile.shopContentType));
			EngineRuntime.Run(0.5f);
		}

		private static bool Shown(string line)
		{
			return new GameHost().Show().Contains(line);
		}

		private static T Field<T>(object target, string name)
		{
			// Reads a non-public instance field by name and casts it to T.
			return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
		}

		private static void CloseDialog()
		{
			DialogPanel dialog = Object.FindObjectOfType<DialogPanel>();
			// Only acts when a dialog is open, so it can follow actions that show none.
			if (dialog != null)
			{
				dialog.OnTapButtonOK();
				EngineRuntime.Run(0.5f);
			}
		}

		private static int Saved(System.Func<GameData, int> value)
		{
			// Replaces the in-memory data with the saved copy, so a value not yet saved would be
			// lost here.
			Singleton<GameDataManager>.Instance.LoadGameData();
			return value(Data);
		}

		private static Item Weapon(int id, int level)
		{
			Item item = GameDataAccessor.AddItem(ItemType.Weapon, id);
			// The level is set after the item is added, directly in its parameters.
			item.SetParameter(Item.ItemParamaterIndexWeaponLevel, level);
			return item;
		}

		private static void ReachArea(int area)
		{
			QuestProgress progress = new QuestProgress();
			progress.areaId = area;
			progress.dungeonId = 1;
			// A New status on Normal for the area's first dungeon counts as having reached that
			// area.
			progress.SetStatus(Difficulty.Normal, QuestStatus.New);
			Data.questProgresses.Add(progress);
		}

		[Fact]
		public void BuyPaysThePriceAddsTheItemAndSavesForTheAreasReached()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game, 1000);
				ShopMainPanel.Instance.OnTapWeaponShopButton();
				Assert.Equal(new[] { 2, 25, 1, 24, 47 }, Tiles().Select(x => x.itemId));
				Act(Tile(24));
				Assert.True(Shown("_messageSimple: ブロンズソードを購入しました"));
				// 1000 minus the 100 that item 24 costs.
				Assert.Equal(900, Saved(x => x.money));
				// Two swords with id 24: the one just bought and the one owned from the start.
				Assert.Equal(2, Data.items.Count(x => x.id == 24 && x.itemType == (int)ItemType.Weapon));
				CloseDialog();

				ShopMainPanel.Instance.OnTapItemShopButton();
				Act(Tile(3));
				Item elixirs = Data.items.Single(x => x.itemType == (int)ItemType.Consume);
				// Item 3 comes as one consumable entry with a count of 3; the 100 it costs leaves
				// 800.
				Assert.Equal(new[] { 3, 3 }, new[] { elixirs.id, elixirs.GetParameter(Item.ItemParamaterIndexConsumeNum) });
				Assert.Equal(800, Saved(x => x.money));
				CloseDialog();

				ReachArea(2);
				ShopMainPanel.Instance.OnTapArmorShopButton();
				// The armor shelf lists both armor and accessories.
				Assert.Equal(new[] { ItemType.Armor, ItemType.Accessory }, Tiles().Select(x => x.itemType).Distinct().OrderBy(x => x));
				ShopMainPanel.Instance.OnTapWeaponShopButton();
				// Reaching area 2 adds weapon 4 to the shelf.
				Assert.Contains(4, Tiles().Select(x => x.itemId));
			}
		}

		[Fact]
		public void BuyWithTooLittleMoneyOrAFullInventorySaysSoAndChangesNothing()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game, 50);
				ShopMainPanel.Instance.OnTapArmorShopButton();
				Act(Tile(1));
				Assert.True(Shown("_messageSimple: お金が足りません"));
				// The armor detail shows its own rarity.
				Assert.True(Shown("_starsText: Ⅰ"));
				Assert.Equal(50, Data.money);
				// No armor was added after the refused purchase.
				Assert.DoesNotContain(Data.items, x => x.itemType == (int)ItemType.Armor);
				CloseDialog();

				Data.money = 1000;
				for (int i = 0; i < 999; i++)
				{
					// Each call adds its own entry, so with the three starting items there are
					// 1002, and buying one more is refused.
					Data.AddItemData(ItemType.Consume, 1, 1);
				}
				ShopMainPanel.Instance.OnTapItemShopButton();
				Act(Tile(1));
				Assert.True(Shown("_messageSimple: 消耗品の所持数が上限のため購入できません"));
				Assert.Equal(1000, Data.money);
				Assert.Equal(1002, Data.items.Count);
			}
		}

		[Fact]
		public void SellPaysThePriceByLevelButNotForAnEquippedItem()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game, 0);
				Item sword = Weapon(24, 2);
				ShopMainPanel.Instance.OnTapPawnShopButton();
				Act(Tiles().First(x => x.itemGuid == sword.guid));
				// (100 / 2) x (40 + 10 x 2) / 50
				Assert.Equal(60, Saved(x => x.money));
				Assert.DoesNotContain(Data.items, x => x.guid == sword.guid);
				CloseDialog();

				// Slot 0 holds an equipped item, so selling it is refused and money and items stay
				// as they were.
				Act(Tiles().First(x => x.itemGuid == Data.slotsGuid[0]));
				Assert.True(Shown("_messageSimple: 装備中のアイテムは売却できません"));
				Assert.Equal(60, Data.money);
				Assert.Equal(3, Data.items.Count);
			}
		}

		[Fact]
		public void PowerUpPaysRaisesTheLevelShowsTheSkillsAndAtTheCapTurnsToEvolve()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game);
				string knife = Data.slotsGuid[0];
				ShopMainPanel.Instance.OnTapBlacksmithButton();
				CutSceneItemShopPowerUpItem cutScene = null;
				for (int level = 2; level <= 9; level++)
				{
					Act(Tiles().First(x => x.itemGuid == knife));
					// The power-up cut scene appears after some frames, and the reference is kept
					// for its two OK taps.
					game.RunUntil(() => (cutScene = Object.FindObjectOfType<CutSceneItemShopPowerUpItem>()) != null);
					Assert.Equal(level, GameDataEquipment.GetUserWeapon(knife).level);
					if (level == 5)
					{
						// Before the first OK tap the rows show levels 4 to 5 and the skill name
						// is not shown yet.
						Assert.True(Shown("_parameterBeforeText: 4") && Shown("_parameterAfterText: 5") && !Shown("SkillNameDispText: ダブルスロー"));
					}
					cutScene.OnTapOkButton();
					// The first tap swaps the rows for the skill panel with its texts.
					Assert.Equal(level == 5, Shown("SkillNameDispText: ダブルスロー"));
					Assert.Equal(level == 9, Shown("SkillexplanationDispText: 3本同時に投げる"));
					// The second tap closes the cut scene.
					cutScene.OnTapOkButton();
					EngineRuntime.Run(1f);
				}
				// A power-up to level n costs 100 × (n − 1): 100 × 36 = 3600 for levels 2 to 9,
				// leaving 96400.
				Assert.Equal(100000 - 100 * (1 + 2 + 3 + 4 + 5 + 6 + 7 + 8), Saved(x => x.money));
				// At level 9 the knife's tile turns into an evolve tile, and its tip is shown.
				Assert.Equal(ShopContentType.BlacksmithEvolve, Tiles().First(x => x.itemGuid == knife).shopContentType);
				Assert.True(Shown("TutrialText: 最大レベルの武器と防具は進化できます"));

				string sword = Data.slotsGuid[1];
				Act(Tiles().First(x => x.itemGuid == sword));
				EngineRuntime.Run(2f);
				cutScene.OnTapOkButton();
				EngineRuntime.Run(1f);
				Act(Tiles().First(x => x.itemGuid == sword));
				// After one power-up the sword can go no higher, yet its tile stays a plain weapon
				// tile rather than an evolve tile.
				Assert.True(Shown("_messageSimple: これ以上強化できません"));
				Assert.Equal(ShopContentType.BlacksmithWeapon, Tiles().First(x => x.itemGuid == sword).shopContentType);
			}
		}

		[Fact]
		public void AFailedPowerUpLeavesTheButtonOn()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game, 0);
				ShopMainPanel.Instance.OnTapBlacksmithButton();
				Act(Tiles().First(x => x.itemGuid == Data.slotsGuid[0]));
				Assert.True(Shown("_messageSimple: お金が足りません"));
				// A power-up refused for money leaves the button interactable and the level at 1.
				Assert.True(Field<Button>(Object.FindObjectOfType<ShopShelfItemDetailBlacksmithWeapon>(), "PowerUpButton").interactable);
				Assert.Equal(1, GameDataEquipment.GetUserWeapon(Data.slotsGuid[0]).level);
			}
		}

		/// <summary>
		/// Blacksmith: the base's evolve tile, the source tile, then the evolve button, with the
		/// roll seeded.
		/// </summary>
		private static void Evolve(string baseGuid, string sourceGuid, int seed)
		{
			ShopMainPanel.Instance.OnTapBlacksmithButton();
			Act(Tiles().First(x => x.itemGuid == baseGuid));
			Act(Tiles().First(x => x.itemGuid == sourceGuid));
			// Seeding just before the tap makes the evolve roll repeatable: seed 2 fails and seed
			// 1 succeeds.
			UnityEngine.Random.InitState(seed);
			ShopEvolvePanel.Instance.OnTapEvolveButton();
			// Four seconds cover the evolve animation before the result panel is checked.
			EngineRuntime.Run(4f);
		}

		[Fact]
		public void EvolvePaysAndTakesTheSourceEitherWayAndOnSuccessReplacesTheBaseInItsSlot()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game, 1000);
				string knife = Data.slotsGuid[0];
				// Level 9 puts the knife at its cap, which makes it evolvable.
				Data.items.First(x => x.guid == knife).SetParameter(Item.ItemParamaterIndexWeaponLevel, 9);
				Item[] sources = { Weapon(1, 1), Weapon(1, 1) };

				Evolve(knife, sources[0].guid, 2);
				Assert.NotNull(Object.FindObjectOfType<ShopEvolveFailedPanel>());
				// Evolving costs 500 even when it fails, and the source weapon is used up.
				Assert.Equal(500, Saved(x => x.money));
				Assert.DoesNotContain(Data.items, x => x.guid == sources[0].guid);
				Assert.Equal(knife, Data.slotsGuid[0]);
				ShopEvolveFailedPanel.Instance.OnTapOKButton();

				Evolve(knife, sources[1].guid, 1);
				Assert.NotNull(Object.FindObjectOfType<ShopEvolveSuccessPanel>());
				Assert.Equal(0, Saved(x => x.money));
				Item evolved = Data.items.Single(x => x.guid == Data.slotsGuid[0]);
				Assert.Contains(evolved.id, new[] { 3, 4 });
				// Three starting items plus two sources, minus both sources, with the knife
				// replaced in place, leave 3.
				Assert.Equal(3, Data.items.Count);
				Assert.True(Shown("_itemNameText: " + MasterDataUtility.GetItemBaseData(ItemType.Weapon, evolved.id).itemName));
				Assert.True(Shown("_valueText: " + MasterDataWeapon.Instance.GetWeaponParameterData(evolved.id, 1).attack));
			}
		}

		[Fact]
		public void EvolveNeedsTheCapAnEvolveTableAndAnUnequippedSourceOfTheSameTypeAndRarity()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game, 0);
				string knife = Data.slotsGuid[0], sword = Data.slotsGuid[1];
				Assert.False(GameDataEquipment.IsEvolveItem(knife));
				Data.items.First(x => x.guid == knife).SetParameter(Item.ItemParamaterIndexWeaponLevel, 9);
				Data.items.First(x => x.guid == sword).SetParameter(Item.ItemParamaterIndexWeaponLevel, 2);
				Assert.True(GameDataEquipment.IsEvolveItem(knife));
				// At level 2 the sword is still not evolvable.
				Assert.False(GameDataEquipment.IsEvolveItem(sword));

				Assert.False(GameDataEquipment.IsSuitableEvolveSource(knife, knife));
				Assert.False(GameDataEquipment.IsSuitableEvolveSource(knife, sword));
				Assert.False(GameDataEquipment.IsSuitableEvolveSource(knife, Weapon(4, 1).guid));
				Assert.False(GameDataEquipment.IsSuitableEvolveSource(knife, GameDataAccessor.AddItem(ItemType.Armor, 1).guid));
				Assert.False(GameDataEquipment.ExistEvolveSourceItem(knife));

				ShopMainPanel.Instance.OnTapBlacksmithButton();
				Act(Tiles().First(x => x.itemGuid == knife));
				Assert.True(Shown("_messageSimple: 進化の素材がありません"));
				CloseDialog();
				string source = Weapon(24, 1).guid;
				Assert.True(GameDataEquipment.IsSuitableEvolveSource(knife, source));
				Act(Tiles().First(x => x.itemGuid == knife));
				// Only the one suitable source is listed once the evolve tile is opened.
				Assert.Equal(new[] { source }, Tiles().Select(x => x.itemGuid));
				Act(Tiles()[0]);
				ShopEvolvePanel.Instance.OnTapEvolveButton();
				EngineRuntime.Run(0.5f);
				Assert.True(Shown("_messageSimple: お金が足りません"));
				// A refusal for money leaves the evolve button on and the source kept.
				Assert.True(Field<Button>(ShopEvolvePanel.Instance, "EvolveButton").interactable);
				Assert.Contains(Data.items, x => x.guid == source);
			}
		}

		[Fact]
		public void TheEvolvedItemIsDrawnByTheRatesOfTheNextRarity()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				UnityEngine.Random.InitState(7);
				// A thousand seeded draws for weapon 1 at rarity 2 give only ids 3 and 4, with 4
				// at about a third.
				int[] draws = Enumerable.Range(0, 1000).Select(x => ShopEvolveSystem.LotteryEvolvedItem(ItemType.Weapon, 1, 2).itemId).ToArray();
				Assert.Equal(new[] { 3, 4 }, draws.Distinct().OrderBy(x => x));
				Assert.InRange(draws.Count(x => x == 4), 250, 350);
				// Weapon 24 has no evolve result, so the draw returns null.
				Assert.Null(ShopEvolveSystem.LotteryEvolvedItem(ItemType.Weapon, 24, 2));
			}
		}

		[Fact]
		public void BarterGrantsTheItemOrSlotSpendsMedalsCountsToTheLimitAndSaves()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game);
				Data.medal = 150;
				ShopMainPanel.Instance.OnTapBarterShopButton();
				// Id 9999 marks a slot tile, told apart by its item type.
				ShopShelfContent weaponSlot = Tiles().First(x => x.itemId == 9999 && x.itemType == ItemType.Weapon);
				Act(weaponSlot);
				Assert.True(Shown("_messageSimple: 武器スロットと交換しました"));
				// A weapon slot costs 50 medals: 150 becomes 100, the slots go from 3 to 4, and
				// one exchange is counted.
				Assert.Equal(new[] { 100, 4, 1 }, new[] { Saved(x => x.medal), Data.slotNum, Data.GetMedalChangeLimit(2) });
				CloseDialog();

				Act(Tiles().First(x => x.itemId == 9999 && x.itemType == ItemType.Weapon));
				CloseDialog();
				Assert.Equal(new[] { 50, 5, 2 }, new[] { Data.medal, Data.slotNum, Data.GetMedalChangeLimit(2) });
				// After the second exchange the limit is reached, and the tile no longer takes
				// taps.
				Assert.False(Field<Image>(Tiles().First(x => x.itemId == 9999 && x.itemType == ItemType.Weapon), "_colliderImage").raycastTarget);

				Act(Tiles().First(x => x.itemType == ItemType.Consume));
				CloseDialog();
				// The consumable costs 10 medals, leaving 40.
				Assert.Equal(new[] { 40, 1 }, new[] { Data.medal, Data.items.Single(x => x.itemType == (int)ItemType.Consume).id });
				Act(Tiles().First(x => x.itemId == 9999 && x.itemType == ItemType.Accessory));
				Assert.True(Data.accessories[2].opened);
				CloseDialog();
				Act(Tile(3));
				Assert.True(Shown("_messageSimple: メダルが足りません"));
				// The accessory slot took 30 medals, and the 10 left are not enough for item 3, so
				// nothing changes.
				Assert.Equal(10, Saved(x => x.medal));
			}
		}

		[Fact]
		public void PetsUnlockedByAreaAndArenaWinsAreBoughtThenPoweredUpToTheirCap()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game, 3000);
				// Only pet 1 is unlocked at the start.
				Assert.Equal(new[] { true, false, false }, new[] { 1, 2, 3 }.Select(GameDataEquipment.IsUnlockPet));
				ShopMainPanel.Instance.OnTapPetShopButton();
				Act(Tile(1));
				Assert.True(Shown("_messageSimple: ペットを購入しました"));
				// Buying the pet costs 1000 and turns its tile into a power-up tile.
				Assert.Equal(2000, Saved(x => x.money));
				Assert.True(Data.pets.Single(x => x.petId == PetId.Mummy).unlocked);
				Assert.Equal(ShopContentType.PetPowerUp, Tile(1).shopContentType);
				CloseDialog();

				for (int i = 0; i < 3; i++)
				{
					Act(Tile(1));
					CloseDialog();
				}
				// The three power-up taps spend 1500 in all and leave the pet at level 3.
				Assert.Equal(new[] { 500, 3 }, new[] { Saved(x => x.money), Data.pets.Single(x => x.petId == PetId.Mummy).level });

				ReachArea(2);
				GameDataArena.GetArenaProgress();
				Data.arenaProgresses.Single(x => x.arenaId == 0).progress = 9;
				// Reaching area 2 unlocks pet 2; pet 3 needs 10 arena wins, so 9 are not enough.
				Assert.Equal(new[] { true, false }, new[] { 2, 3 }.Select(GameDataEquipment.IsUnlockPet));
				Data.arenaProgresses.Single(x => x.arenaId == 0).progress = 10;
				Assert.True(GameDataEquipment.IsUnlockPet(3));
			}
		}

		[Fact]
		public void EachShelfSortsByItsButtonAndPagesEightAtATime()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game);
				for (int i = 0; i < 9; i++)
				{
					// Five of weapon 4 and four of weapon 24, added to the three starting items,
					// make twelve tiles.
					Weapon(i % 2 == 0 ? 4 : 24, 1);
				}
				ShopMainPanel.Instance.OnTapPawnShopButton();
				Assert.Equal(8, Tiles().Length);
				// A page holds eight tiles, and the default order places all five of weapon 4
				// first.
				Assert.Equal(new[] { 4, 4, 4, 4, 4, 1, 24, 24 }, Tiles().Select(x => x.itemId));
				Shelf.ChangePage(1);
				Assert.Equal(new[] { 24, 24, 24, 47 }, Tiles().Select(x => x.itemId));

				Shelf.onTapSortButton();
				Shelf.onTapSortButton();
				Shelf.onTapSortButton();
				Shelf.onTapSortButton();
				// Four taps cycle the pawn shelf's sort to the label checked here.
				Assert.True(Shown("ShopButton: 高い順"));
				Shelf.ChangePage(-1);
				// On page one under this sort, five tiles at 200 come before three at 50.
				Assert.Equal(new[] { 200, 200, 200, 200, 200, 50, 50, 50 }, Tiles().Select(x => x.Price));

				ShopMainPanel.Instance.OnTapWeaponShopButton();
				Shelf.onTapSortButton();
				// One tap on the weapon shelf gives a different label, so each shelf keeps its own
				// sort.
				Assert.True(Shown("ShopButton: 種類順"));
			}
		}

		[Fact]
		public void SellingTheOnlyItemOfTheLastPageShowsThePageBefore()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game, 0);
				for (int i = 0; i < 6; i++)
				{
					Data.AddItemData(ItemType.Consume, 1, 1);
				}
				ShopMainPanel.Instance.OnTapPawnShopButton();
				Shelf.ChangePage(1);
				Act(Tiles().Single());
				// Nine items made two pages; after selling the only item on page two, the first
				// page of eight is shown.
				Assert.Equal(8, Tiles().Length);
				Assert.False(Field<GameObject>(Shelf, "_arrowLeftObject").activeSelf);
				// With only one page left, neither arrow is shown.
				Assert.False(Field<GameObject>(Shelf, "_arrowRightObject").activeSelf);
			}
		}

		[Fact]
		public void EachShelfShowsItsTipOnceAndBackRequestsHome()
		{
			using (TestGame game = new TestGame())
			{
				OpenShop(game);
				ShopMainPanel main = ShopMainPanel.Instance;
				// Each of these shelves shows its tip text on the first open; after the tip button
				// it shows none on reopening.
				foreach (System.Action open in new System.Action[] { main.OnTapWeaponShopButton, main.OnTapBlacksmithButton, main.OnTapPawnShopButton, main.OnTapBarterShopButton, main.OnTapPetShopButton })
				{
					open();
					Assert.NotNull(Object.FindObjectOfType<ShopTutrialPanel>().GetComponentInChildren<Text>());
					ShopTutrialPanel.Instance.tutrialButton();
					open();
					Assert.Null(Object.FindObjectOfType<ShopTutrialPanel>().GetComponentInChildren<Text>());
				}
				main.OnTapArmorShopButton();
				// The armor shelf shows no tip text either.
				Assert.Null(Object.FindObjectOfType<ShopTutrialPanel>().GetComponentInChildren<Text>());
				ShopTutrial tips = Data.shopTutrial;
				Assert.True(tips.showShopTutrial && tips.showShopBlackSmithTutrial && tips.showShopPawnTutrial && tips.showShopBarterTutrial && tips.showShopPetTutrial);

				RecorderScene.AddToTable("Home");
				// Back from the shop leads Home, where the recording scene's start call is
				// awaited.
				main.OnTapBackButton();
				game.RunUntil(() => RecorderScene.Calls.Contains("start"));
			}
		}
	}
}
