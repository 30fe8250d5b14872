/*
 * Buys shop items for money and reports the outcome as a BuyItemResult whose message is a
 * localized success or shortage text. BuyItem adds a single item through GameDataAccessor, while
 * BuyConsumItem adds a given amount through AddConsumItem. Both compare money with the item's base
 * price, then charge it, add the item and save.
 */
using UnityEngine;
using CalviVio;
using System.Linq;

namespace PRIVEREL
{
	public class ShopSystem
	{
		public enum ResultCodeBuyItem
		{
			None,
			ShortageOfMoney,
		}

		/// <summary>
		/// Common result shape: a code, a success flag that defaults to true and a message that
		/// defaults to empty.
		/// </summary>
		public abstract class ActionResult<T>
		{
			public T code;
            public bool isSuccess = true;
            public string message = string.Empty;

            protected ActionResult()
            {
            }
        }

        public class BuyItemResult : ActionResult<ResultCodeBuyItem>
		{
			
			public BuyItemResult(ItemType itemType, int itemId)
            {
                Setup(ResultCodeBuyItem.None, itemType, itemId);
			}

			/// <summary>
			/// Builds both messages on each call, with the success one including the item's name,
			/// then takes the row for code. Only the two listed codes have rows.
			/// </summary>
			public void Setup(ResultCodeBuyItem code, ItemType itemType, int itemId)
            {

				var item = MasterDataUtility.GetItemBaseData (itemType, itemId);

                var resultDataTable = new[]
			    {
					new { success = true , code = ResultCodeBuyItem.None, text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopPurchaseSuccess, item.itemName) },
					new { success = false, code = ResultCodeBuyItem.ShortageOfMoney, text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopShortageOfMoney) },
			    };

                var data = resultDataTable.Where(x => x.code == code).First();

                this.code = data.code;
                this.isSuccess = data.success;
                this.message = data.text;
            }
        }

        public static BuyItemResult BuyItem(ItemType itemType, int itemId)
        {
			// The result starts as success with the purchase message and is re-set only on a
			// shortage. Money equal to the price is enough.
			var result = new BuyItemResult (itemType, itemId);

            var gameData = Singleton<GameDataManager>.Instance.GameData;

            var prices = MasterDataUtility.GetItemBaseData(itemType, itemId);


            if (gameData.money < prices.itemPrice)
            {
                result.Setup(ResultCodeBuyItem.ShortageOfMoney, itemType, itemId);
                return result;
            }
            Singleton<GameDataManager>.Instance.DecreaseMoney(prices.itemPrice);
			GameDataAccessor.AddItem (itemType, itemId);

			Singleton<GameDataManager>.Instance.SaveGameData ();

			return result;
		}
        public static BuyItemResult BuyConsumItem(ItemType itemType, int itemId,int amount)
        {
            var result = new BuyItemResult(itemType, itemId);

            var gameData = Singleton<GameDataManager>.Instance.GameData;

            var prices = MasterDataUtility.GetItemBaseData(itemType, itemId);


            if (gameData.money < prices.itemPrice)
            {
                result.Setup(ResultCodeBuyItem.ShortageOfMoney, itemType, itemId);
                return result;
            }
            Singleton<GameDataManager>.Instance.DecreaseMoney(prices.itemPrice);
            AddConsumItem(itemType, itemId, amount);

            Singleton<GameDataManager>.Instance.SaveGameData();

            return result;
        }

        /// <summary>
        /// Adds straight to GameData and returns the Item from AddItemData without saving.
        /// BuyConsumItem saves after calling it.
        /// </summary>
        public static Item AddConsumItem(ItemType itemType,int id,int amount)
        {
            var gameData = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            return gameData.AddItemData(itemType, id, amount);
        }
	}
}
