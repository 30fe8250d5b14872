/*
 * Raises an owned pet's level by one in exchange for money. PowerUpPet reads the price for the
 * pet's current level from master data and treats a price of zero as the level cap. It then checks
 * the balance, deducts the price, raises the level and saves the game data. Failures rewrite the
 * result, which starts as a success, through Setup.
 */
using System.Linq;
using CalviVio;

namespace PRIVEREL
{
	public class ShopPetPowerUpSystem
	{
		public enum ResultCodePowerUpPet
		{
			None,
			ShortageOfMoney,
			PetLevelMax,
		}

		public class ShopActionResultPowerUpPet : ShopActionResult<ShopPetPowerUpSystem.ResultCodePowerUpPet>
		{
			public ShopActionResultPowerUpPet()
			{
				this.Setup(ShopPetPowerUpSystem.ResultCodePowerUpPet.None);
			}

			/// <summary>
			/// Setup uses the same table lookup as the other shop results: each of the three codes
			/// has one row giving its success flag and localized message.
			/// </summary>
			public void Setup(ShopPetPowerUpSystem.ResultCodePowerUpPet code)
			{
				ShopResultEntry<bool, ShopPetPowerUpSystem.ResultCodePowerUpPet, string>[] source = new ShopResultEntry<bool, ShopPetPowerUpSystem.ResultCodePowerUpPet, string>[]
				{
					new ShopResultEntry<bool, ShopPetPowerUpSystem.ResultCodePowerUpPet, string>(true, ShopPetPowerUpSystem.ResultCodePowerUpPet.None, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopPetShopPowerUpPet)),
					new ShopResultEntry<bool, ShopPetPowerUpSystem.ResultCodePowerUpPet, string>(false, ShopPetPowerUpSystem.ResultCodePowerUpPet.ShortageOfMoney, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopShortageOfMoney)),
					new ShopResultEntry<bool, ShopPetPowerUpSystem.ResultCodePowerUpPet, string>(false, ShopPetPowerUpSystem.ResultCodePowerUpPet.PetLevelMax, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopPetShopLevelMax))
				};
				ShopResultEntry<bool, ShopPetPowerUpSystem.ResultCodePowerUpPet, string> entry = source.Where(x => x.code == code).First();
				this.code = entry.code;
				this.isSuccess = entry.success;
				this.message = entry.text;
			}
		}

		public static ShopPetPowerUpSystem.ShopActionResultPowerUpPet PowerUpPet(int petId)
		{
			ShopPetPowerUpSystem.ShopActionResultPowerUpPet shopActionResultPowerUpPet = new ShopPetPowerUpSystem.ShopActionResultPowerUpPet();
			GameData gameData = Singleton<GameDataManager>.Instance.GameData;
			// Here the id is cast straight to PetId for the save-data lookup and is also used
			// unchanged for the master data lookup below.
			PetStatus pet = Singleton<GameDataManager>.Instance.GetPet((PetId)petId);
			// The price row is keyed by the current level, so it is the cost of moving to the next
			// level; for example, a pet at level 2 pays the level 2 price.
			PetParamData petParamData = Singleton<MasterDataPet>.Instance.GetPetParamData(petId, pet.level);
			// A zero price marks the top level. It is checked before money, so a capped pet
			// reports PetLevelMax whatever the balance.
			if (petParamData.price == 0)
			{
				shopActionResultPowerUpPet.Setup(ShopPetPowerUpSystem.ResultCodePowerUpPet.PetLevelMax);
				return shopActionResultPowerUpPet;
			}
			if (gameData.money < petParamData.price)
			{
				shopActionResultPowerUpPet.Setup(ShopPetPowerUpSystem.ResultCodePowerUpPet.ShortageOfMoney);
				return shopActionResultPowerUpPet;
			}
			Singleton<GameDataManager>.Instance.DecreaseMoney(petParamData.price);
			pet.IncreaseLevel(1);
			Singleton<GameDataManager>.Instance.SaveGameData();
			return shopActionResultPowerUpPet;
		}
	}
}
