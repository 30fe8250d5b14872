/*
 * Sells an item from the player's inventory at the pawn shop. SaleItem refuses any item that is
 * currently equipped. Otherwise it adds the item's price to the player's money, deletes the item
 * and saves the game data. The result starts as a success and is rewritten only for the equipped
 * case.
 */
using System.Linq;
using CalviVio;

namespace PRIVEREL
{
	public class ShopPawnSystem
	{
		public enum ResultCodePawn
		{
			None,
			ItemIsEquipment,
		}

		/// <summary>
		/// Setup looks up the code in a two-row table to get its success flag and localized
		/// message; each enum value has one row, so First always matches.
		/// </summary>
		public class PawnItemResult : ShopActionResult<ShopPawnSystem.ResultCodePawn>
		{
			public PawnItemResult(ShopPawnSystem.ResultCodePawn resultCode = ShopPawnSystem.ResultCodePawn.None)
			{
				Setup(resultCode);
			}

			public void Setup(ShopPawnSystem.ResultCodePawn code)
			{
				ShopResultEntry<bool, ShopPawnSystem.ResultCodePawn, string>[] source = new ShopResultEntry<bool, ShopPawnSystem.ResultCodePawn, string>[]
				{
					new ShopResultEntry<bool, ShopPawnSystem.ResultCodePawn, string>(true, ShopPawnSystem.ResultCodePawn.None, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopPawnShopSaleItem)),
					new ShopResultEntry<bool, ShopPawnSystem.ResultCodePawn, string>(false, ShopPawnSystem.ResultCodePawn.ItemIsEquipment, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopPawnShopItemIsEquipment))
				};
				ShopResultEntry<bool, ShopPawnSystem.ResultCodePawn, string> entry = source.Where(x => x.code == code).First();
				this.code = entry.code;
				this.isSuccess = entry.success;
				this.message = entry.text;
			}
		}

		public static ShopPawnSystem.PawnItemResult SaleItem(string itemGuid)
		{
			ShopPawnSystem.PawnItemResult pawnItemResult = new ShopPawnSystem.PawnItemResult(ShopPawnSystem.ResultCodePawn.None);
			Item item = Singleton<GameDataManager>.Instance.GetItem(itemGuid);
			// The price is computed before the equipment check but is paid out only when the item
			// is not equipped.
			int itemPrice = GameDataEquipment.GetItemPrice(item.guid, item.itemType, item.id);
			if (GameDataEquipment.IsEquipment(itemGuid))
			{
				pawnItemResult.Setup(ShopPawnSystem.ResultCodePawn.ItemIsEquipment);
				return pawnItemResult;
			}
			// Money is added before the item is deleted, and both happen before the save.
			Singleton<GameDataManager>.Instance.IncreaceMoney(itemPrice);
			Singleton<GameDataManager>.Instance.DeleteItem(itemGuid);
			Singleton<GameDataManager>.Instance.SaveGameData();
			return pawnItemResult;
		}
	}
}
