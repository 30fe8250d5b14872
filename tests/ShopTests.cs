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
			game.RunUntil(() => Object.FindObjectOfType<ShopMainPanel>() != null && !TestGame.SceneChangerIsBusy());
		}

		private static ShopShelfContent[] Tiles()
		{
			return Object.FindObjectsOfType<ShopShelfContent>();
		}

		private static ShopShelfContent Tile(int itemId)
		{
			return Tiles().First(x => x.itemId == itemId);
		}

		/// <summary>
		/// Taps a tile, then the action button of the detail view it opened; closes the dialog.
		/// </summary>
		private static void Act(ShopShelfContent tile)
		{
			Shelf.OnTapContent(tile);
			Shelf.OnTapActionButton(Object.FindObjectsOfType<ShopShelfItemDetail>().First(x => x.shopContentType == tile.shopContentType));
			EngineRuntime.Run(0.5f);
		}

		private static bool Shown(string line)
		{
			return new GameHost().Show().Contains(line);
		}

		private static void CloseDialog()
		{
			DialogPanel dialog = Object.FindObjectOfType<DialogPanel>();
			if (dialog != null)
			{
				dialog.OnTapButtonOK();
				EngineRuntime.Run(0.5f);
			}
		}

		private static int Saved(System.Func<GameData, int> value)
		{
			Singleton<GameDataManager>.Instance.LoadGameData();
			return value(Data);
		}

		private static Item Weapon(int id, int level)
		{
			Item item = GameDataAccessor.AddItem(ItemType.Weapon, id);
			item.SetParameter(Item.ItemParamaterIndexWeaponLevel, level);
			return item;
		}

		private static void ReachArea(int area)
		{
			QuestProgress progress = new QuestProgress();
			progress.areaId = area;
			progress.dungeonId = 1;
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
				Assert.Equal(new[] { 1, 24, 47 }, Tiles().Select(x => x.itemId));
				Act(Tile(24));
				Assert.True(Shown("_messageSimple: ブロンズソードを購入しました"));
				Assert.Equal(900, Saved(x => x.money));
				Assert.Equal(2, Data.items.Count(x => x.id == 24 && x.itemType == (int)ItemType.Weapon));
				CloseDialog();

				ShopMainPanel.Instance.OnTapItemShopButton();
				Act(Tile(2));
				Item pack = Data.items.Single(x => x.itemType == (int)ItemType.Consume);
				Assert.Equal(new[] { 2, 5 }, new[] { pack.id, pack.GetParameter(Item.ItemParamaterIndexConsumeNum) });
				Assert.Equal(700, Saved(x => x.money));
				CloseDialog();

				ReachArea(2);
				ShopMainPanel.Instance.OnTapArmorShopButton();
				Assert.Equal(new[] { ItemType.Armor, ItemType.Accessory }, Tiles().Select(x => x.itemType));
				ShopMainPanel.Instance.OnTapWeaponShopButton();
				Assert.Contains(2, Tiles().Select(x => x.itemId));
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
				Assert.Equal(50, Data.money);
				Assert.DoesNotContain(Data.items, x => x.itemType == (int)ItemType.Armor);
				CloseDialog();

				Data.money = 1000;
				for (int i = 0; i < 999; i++)
				{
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
					game.RunUntil(() => (cutScene = Object.FindObjectOfType<CutSceneItemShopPowerUpItem>()) != null);
					Assert.Equal(level, GameDataEquipment.GetUserWeapon(knife).level);
					if (level == 5)
					{
						Assert.True(Shown("SkillNameDispText: パワースロー"));
					}
					cutScene.OnTapOkButton();
					cutScene.OnTapOkButton();
					EngineRuntime.Run(1f);
				}
				Assert.Equal(100000 - 100 * (1 + 2 + 3 + 4 + 5 + 6 + 7 + 8), Saved(x => x.money));
				Assert.Equal(ShopContentType.BlacksmithEvolve, Tiles().First(x => x.itemGuid == knife).shopContentType);
				Assert.True(Shown("TutrialText: 最大レベルの武器と防具は進化できます"));

				string sword = Data.slotsGuid[1];
				Act(Tiles().First(x => x.itemGuid == sword));
				EngineRuntime.Run(2f);
				cutScene.OnTapOkButton();
				EngineRuntime.Run(1f);
				Act(Tiles().First(x => x.itemGuid == sword));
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
				Button button = (Button)typeof(ShopShelfItemDetailBlacksmithWeapon).GetField("PowerUpButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.GetValue(Object.FindObjectOfType<ShopShelfItemDetailBlacksmithWeapon>());
				Assert.True(button.interactable);
				Assert.Equal(1, GameDataEquipment.GetUserWeapon(Data.slotsGuid[0]).level);
			}
		}
	}
}
