/*
 * Buys a pet with money at the pet shop. BuyPet gets the pet's index from master data and refuses
 * the purchase if the player already owns that pet or cannot cover the price. Otherwise it deducts
 * the price, adds the pet and saves the game data. Each outcome is reported by rewriting, through
 * Setup, a result that starts as a success.
 */
using System.Linq;
using CalviVio;

namespace PRIVEREL
{
	public class ShopPetBuySystem
	{
		public enum ResultCodeBuyPet
		{
			None,
			ShortageOfMoney,
			AlreadyHasPet,
			PetLevelMax,
		}

		/// <summary>
		/// Setup maps each code to its success flag and localized message through a fixed table
		/// with one row per enum value, so First always matches. Adding a code needs a new row
		/// here.
		/// </summary>
		public class ShopActionResultBuyPet : ShopActionResult<ShopPetBuySystem.ResultCodeBuyPet>
		{
			public ShopActionResultBuyPet()
			{
				this.Setup(ShopPetBuySystem.ResultCodeBuyPet.None);
			}

			public void Setup(ShopPetBuySystem.ResultCodeBuyPet code)
			{
				ShopResultEntry<bool, ShopPetBuySystem.ResultCodeBuyPet, string>[] source = new ShopResultEntry<bool, ShopPetBuySystem.ResultCodeBuyPet, string>[]
				{
					new ShopResultEntry<bool, ShopPetBuySystem.ResultCodeBuyPet, string>(true, ShopPetBuySystem.ResultCodeBuyPet.None, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopPetShopBuyPet)),
					new ShopResultEntry<bool, ShopPetBuySystem.ResultCodeBuyPet, string>(false, ShopPetBuySystem.ResultCodeBuyPet.ShortageOfMoney, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopShortageOfMoney)),
					new ShopResultEntry<bool, ShopPetBuySystem.ResultCodeBuyPet, string>(false, ShopPetBuySystem.ResultCodeBuyPet.AlreadyHasPet, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopPetShopAlreadyHasPet)),
					new ShopResultEntry<bool, ShopPetBuySystem.ResultCodeBuyPet, string>(false, ShopPetBuySystem.ResultCodeBuyPet.PetLevelMax, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopPetShopLevelMax))
				};
				ShopResultEntry<bool, ShopPetBuySystem.ResultCodeBuyPet, string> entry = source.Where(x => x.code == code).First();
				this.code = entry.code;
				this.isSuccess = entry.success;
				this.message = entry.text;
			}
		}

		public static ShopPetBuySystem.ShopActionResultBuyPet BuyPet(int petId)
		{
			ShopPetBuySystem.ShopActionResultBuyPet shopActionResultBuyPet = new ShopPetBuySystem.ShopActionResultBuyPet();
			PetData petData = Singleton<MasterDataPet>.Instance.GetPetData(petId);
			// Ownership is checked by the index from master data, not by the id passed in.
			PetId petIndex = (PetId)petData.index;
			if (GameDataEquipment.HasPet(petIndex))
			{
				shopActionResultBuyPet.Setup(ShopPetBuySystem.ResultCodeBuyPet.AlreadyHasPet);
				return shopActionResultBuyPet;
			}
			GameData gameData = Singleton<GameDataManager>.Instance.GameData;
			// The price comes from the item base data looked up with the Pet item type and the raw
			// pet id.
			ItemBaseData itemBaseData = MasterDataUtility.GetItemBaseData(ItemType.Pet, petId);
			// Ownership is checked before money, so an owned pet reports AlreadyHasPet even when
			// money is short. Money equal to the price passes.
			if (gameData.money < itemBaseData.itemPrice)
			{
				shopActionResultBuyPet.Setup(ShopPetBuySystem.ResultCodeBuyPet.ShortageOfMoney);
				return shopActionResultBuyPet;
			}
			Singleton<GameDataManager>.Instance.DecreaseMoney(itemBaseData.itemPrice);
			Singleton<GameDataManager>.Instance.AddPet(petIndex);
			Singleton<GameDataManager>.Instance.SaveGameData();
			return shopActionResultBuyPet;
		}
	}
}
