/*
 * Raises the level of an owned weapon or armor piece by one in exchange for money and reports the
 * outcome as a PowerUpItemResult. PowerUpItem looks the item up by guid and sends weapons to
 * PowerUpWeapon and armor to PowerUpArmor. Any other type is refused without touching money. Both
 * paths read the price for the item's current level from master data and treat a price of 0 as the
 * level cap. They then check money, charge, raise the level and re-read the price to see whether
 * the cap was just reached. Each successful power-up ends by saving the game data.
 */
using UnityEngine;
using PRIVEREL;
using System.Linq;
using CalviVio;
using UnityEngine.UI;

namespace PRIVEREL
{
    public class ShopPowerUpSystem
    {

        /// <summary>
        /// Outcome codes. Setup has one table row for each of these four values, so each value maps
        /// to a success flag and a message.
        /// </summary>
        public enum ResultCodePowerUp
        {
            None,
            ShortageOfMoney,
            ItemLevelMax,
            CannotPowerUpItem,

        }

        public class PowerUpItemResult : ShopActionResult<ResultCodePowerUp>
        {


            public PowerUpItemResult(ResultCodePowerUp resultCode = ResultCodePowerUp.None)
            {
                Setup(resultCode);
            }

            /// <summary>
            /// Fills code, isSuccess and message by finding the row for code in a table that is
            /// rebuilt on every call. The localized texts of all three failure rows are fetched
            /// each time, even when code is None. A value outside the four defined codes finds no
            /// row, and First then throws InvalidOperationException.
            /// </summary>
            public void Setup(ResultCodePowerUp code)
            {

                var resultDataTable = new[]
			    {
				    new { success = true, code = ResultCodePowerUp.None, text = string.Empty },
				    new { success = false, code = ResultCodePowerUp.ShortageOfMoney, text = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopShortageOfMoney) },
                    new { success = false, code = ResultCodePowerUp.ItemLevelMax, text = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopBlackSmithItemLevelMax) },
                    new { success = false, code = ResultCodePowerUp.CannotPowerUpItem, text = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopBlackSmithCannotPowerUpItem) },
			    };

                var data = resultDataTable.Where(x => x.code == code).First();

                this.code = data.code;
                this.isSuccess = data.success;
                this.message = data.text;
            }
        }

        public ShopPowerUpSystem()
        {
        }

        /// <summary>
        /// Reads the item's type from GameDataManager. Any type other than Weapon or Armor returns
        /// CannotPowerUpItem, and money and level stay unchanged.
        /// </summary>
        public static PowerUpItemResult PowerUpItem(string itemGuid)
        {


            var item = CalviVio.Singleton<GameDataManager>.Instance.GetItem(itemGuid);

            switch (item.GetItemType())
            {
                case ItemType.Weapon:
                    return PowerUpWeapon(itemGuid);
                case ItemType.Armor:
                    return PowerUpArmor(itemGuid);
                default:
                    return new PowerUpItemResult(ResultCodePowerUp.CannotPowerUpItem);
            }

        }

        private static PowerUpItemResult PowerUpWeapon(string guid)
        {
            // The result starts as success and is re-set to a failure code before each early
            // return, so the caller only needs to check isSuccess.
            var result = new PowerUpItemResult(ResultCodePowerUp.None);

            var gameData = Singleton<GameDataManager>.Instance.GameData;
            var weapon = GameDataEquipment.GetUserWeapon(guid);
            var currentLevelDate = CalviVio.Singleton<MasterDataWeapon>.Instance.GetWeaponParameterData(weapon.itemId, weapon.level);
            // A price of 0 at the current level marks the cap. It is checked before money, so a
            // capped item reports ItemLevelMax even when money is also short.
            if (currentLevelDate.price == 0)
            {
                result.Setup(ResultCodePowerUp.ItemLevelMax);
                return result;
            }
            // The comparison is strict, so money equal to the price is enough. For example, money
            // 200 against a price of 300 returns ShortageOfMoney with nothing changed.
            if (gameData.money < currentLevelDate.price)
            {
                result.Setup(ResultCodePowerUp.ShortageOfMoney);
                return result;
            }
            // Money is taken at the current level's price before the level rises, so the price
            // paid is the one listed for the level being left.
            Singleton<GameDataManager>.Instance.DecreaseMoney(currentLevelDate.price);
            weapon.IncreaseLevel(1);
            // The price is re-read at the new level, and a price of 0 here means this purchase
            // just reached the cap. That fires the cap achievement. If the shopTutrial flag is
            // still false, the three tutorial texts are shown and the flag is set, so they appear
            // only once per save.
            currentLevelDate = CalviVio.Singleton<MasterDataWeapon>.Instance.GetWeaponParameterData(weapon.itemId, weapon.level);
            if (currentLevelDate.price == 0)
            {
                GameDataAchivement._achivementWeaponLevel9(CalviVio.Singleton<MasterDataWeapon>.Instance.GetWeaponData(weapon.itemId));
                if (!Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopEvolveTutrial)
                {
                    var tutrial = SingletonMonoBehaviour<ShopTutrialPanel>.Instance;
                    var list = new System.Collections.Generic.List<string>();
                    list.Add(Singleton<MasterDataText>.Instance.GetLocalizedText(1084, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current));
                    list.Add(Singleton<MasterDataText>.Instance.GetLocalizedText(1085, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current));
                    list.Add(Singleton<MasterDataText>.Instance.GetLocalizedText(1086, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current));
                    tutrial.setTutrialText(list);
                    Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopEvolveTutrial = true;
                }
            }
            // This runs for every successful power-up, capped or not. The save that follows writes
            // the money, level, achievement and tutorial flag together.
            GameDataAchivement._achivementItemUpgrade();
            CalviVio.Singleton<GameDataManager>.Instance.SaveGameData();
            return result;
        }

        private static PowerUpItemResult PowerUpArmor(string itemGuid)
        {
            var result = new PowerUpItemResult(ResultCodePowerUp.None);

            var gameData = Singleton<GameDataManager>.Instance.GameData;
            var armor = GameDataEquipment.GetUserArmor(itemGuid);
            // Same flow as PowerUpWeapon, except that armor parameter data is keyed by armor.id
            // and the cap achievement takes no argument.
            var currentLevelDate = CalviVio.Singleton<MasterDataArmor>.Instance.GetArmorParameterData(armor.id, armor.level);
            if (currentLevelDate.price == 0)
            {
                result.Setup(ResultCodePowerUp.ItemLevelMax);
                return result;
            }
            if (gameData.money < currentLevelDate.price)
            {
                result.Setup(ResultCodePowerUp.ShortageOfMoney);
                return result;
            }
            Singleton<GameDataManager>.Instance.DecreaseMoney(currentLevelDate.price);
            armor.IncreaseLevel(1);
            currentLevelDate = CalviVio.Singleton<MasterDataArmor>.Instance.GetArmorParameterData(armor.id, armor.level);
            if (currentLevelDate.price == 0)
            {
                GameDataAchivement._achivementArmorLevel9();
                if (!Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopEvolveTutrial)
                {
                    var tutrial = SingletonMonoBehaviour<ShopTutrialPanel>.Instance;
                    var list = new System.Collections.Generic.List<string>();
                    list.Add(Singleton<MasterDataText>.Instance.GetLocalizedText(1084, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current));
                    list.Add(Singleton<MasterDataText>.Instance.GetLocalizedText(1085, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current));
                    list.Add(Singleton<MasterDataText>.Instance.GetLocalizedText(1086, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current));
                    tutrial.setTutrialText(list);
                    Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopEvolveTutrial = true;
                }
            }
            GameDataAchivement._achivementItemUpgrade();
            CalviVio.Singleton<GameDataManager>.Instance.SaveGameData();
            return result;
        }


    }
}
