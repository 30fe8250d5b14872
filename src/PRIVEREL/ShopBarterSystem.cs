/*
 * Handles buying an item with medals at the barter shop. BarterItem builds a result that starts as
 * a success, then checks the inventory limit and then the medal balance; on a failure it rewrites
 * the result through Setup and returns before game data is changed. On success it deducts the
 * medal price, records the shop id on the game data, and either adds the item or, for item id
 * 9999, raises the weapon or accessory slot count instead.
 */
using System.Linq;
using CalviVio;

namespace PRIVEREL
{
	public class ShopBarterSystem
	{
		public enum ResultCodeBarter
		{
			None,
			ShortageOfMedal,
			InventoryLimitOver,
		}

		/// <summary>
		/// Setup looks up the result code in a fixed table to get its success flag and localized
		/// message. Every enum value has exactly one row, so First always finds a match, and a new
		/// code needs a row here or First throws.
		/// </summary>
		public class BarterItemResult : ShopActionResult<ShopBarterSystem.ResultCodeBarter>
		{
			public BarterItemResult(ItemType itemType, int itemId)
			{
				Setup(ShopBarterSystem.ResultCodeBarter.None, itemType, itemId);
			}

			public void Setup(ShopBarterSystem.ResultCodeBarter code, ItemType itemType, int itemId)
			{
				ItemBaseData itemBaseData = MasterDataUtility.GetItemBaseData(itemType, itemId);
				// For id 9999, the name shown in the success message is replaced with the name
				// text of master item 13 for weapons, or item 14 for any other type.
				if (itemId == 9999)
				{
					int nameTextIndex;
					if (itemType == ItemType.Weapon)
					{
						ItemData itemData = Singleton<MasterDataItem>.Instance.GetItemData(13);
						nameTextIndex = itemData.nameTextIndex;
					}
					else
					{
						nameTextIndex = Singleton<MasterDataItem>.Instance.GetItemData(14).nameTextIndex;
					}
					itemBaseData.itemName = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage((TextId)nameTextIndex);
				}
				ShopResultEntry<bool, ShopBarterSystem.ResultCodeBarter, string>[] source = new ShopResultEntry<bool, ShopBarterSystem.ResultCodeBarter, string>[]
				{
					new ShopResultEntry<bool, ShopBarterSystem.ResultCodeBarter, string>(true, ShopBarterSystem.ResultCodeBarter.None, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopBarterShopBarterItem, itemBaseData.itemName)),
					new ShopResultEntry<bool, ShopBarterSystem.ResultCodeBarter, string>(false, ShopBarterSystem.ResultCodeBarter.ShortageOfMedal, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopShortageOfMedal)),
					new ShopResultEntry<bool, ShopBarterSystem.ResultCodeBarter, string>(false, ShopBarterSystem.ResultCodeBarter.InventoryLimitOver, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopInventoryLimitOver))
				};
				ShopResultEntry<bool, ShopBarterSystem.ResultCodeBarter, string> entry = source.Where(x => x.code == code).First();
				this.code = entry.code;
				this.isSuccess = entry.success;
				this.message = entry.text;
			}
		}

		public static ShopBarterSystem.BarterItemResult BarterItem(ItemType itemType, int itemId)
		{
			ShopBarterSystem.BarterItemResult barterItemResult = new ShopBarterSystem.BarterItemResult(itemType, itemId);
			GameData gameData = Singleton<GameDataManager>.Instance.GameData;
			BarterShopData barterShopData = Singleton<MasterDataShop>.Instance.GetBarterShopData(itemType, itemId);
			// The inventory check runs first, so a full inventory reports InventoryLimitOver even
			// when medals are also short. It applies to slot purchases as well.
			if (GameDataAccessor.IsLimitInventory())
			{
				barterItemResult.Setup(ShopBarterSystem.ResultCodeBarter.InventoryLimitOver, itemType, itemId);
				return barterItemResult;
			}
			// The comparison is strict: holding 60 medals against a price of 60 passes, while
			// holding 59 returns ShortageOfMedal.
			if (gameData.medal < barterShopData.medal)
			{
				barterItemResult.Setup(ShopBarterSystem.ResultCodeBarter.ShortageOfMedal, itemType, itemId);
				return barterItemResult;
			}
			Singleton<GameDataManager>.Instance.DecreaseMedal(barterShopData.medal);
			gameData.AddMedalChange(barterShopData.ShopId);
			if (barterShopData.itemId != 9999)
			{
				GameDataAccessor.AddItem(barterShopData.itemType, barterShopData.itemId);
			}
			else if (barterShopData.itemType == ItemType.Weapon)
			{
				Singleton<GameDataManager>.Instance.IncreaceWeaponSlot();
			}
			else
			{
				Singleton<GameDataManager>.Instance.IncreaceAccssorySlot();
			}
			return barterItemResult;
		}
	}
}
