/*
 * Static helpers over the item list of the GameData held by the GameDataManager singleton. Each
 * call looks the data up again and works on it in place. Adding goes through GameData.AddItemData
 * and deleting goes through DeleteItemData by guid. Counts are the number of entries matching a
 * type and id. IsLimitInventory checks counts per category against GameDataPlayer.inventoryMax.
 */
using System.Collections.Generic;
using System.Linq;

namespace PRIVEREL
{
    public class GameDataAccessor : UserData
    {
        /// <summary>
        /// アイテムを追加。
        /// </summary>
        public static Item AddItem(ItemType itemType, int id)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;

            // Stores 1 in paramaters[0], the slot that all of Item's index constants read.
            return gamedata.AddItemData(itemType, id, 1);
        }

        /// <summary>
        /// アイテムを追加。
        /// </summary>
        public static Item AddItem(ItemType itemType, int id, int amount)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;

            // amount is stored in paramaters[0]; the call still creates only one entry.
            return gamedata.AddItemData(itemType, id, amount);
        }

        /// <summary>
        /// 指定したアイテム数を返す
        /// </summary>
        public static int GetItemAmount(ItemType itemType, int id)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;

            // Counts entries, not parameter values: three adds of id 5 give 3, even if one of them
            // stored amount 10.
            return gamedata.items.Count(x => x.GetItemType() == itemType && x.id == id);
        }

        /// <summary>
        /// 指定したタイプのアイテムを返す
        /// </summary>
        public static List<Item> GetItems(ItemType itemType)
        {
            // FindAll returns a new list, so adding to it or removing from it leaves
            // GameData.items unchanged.
            var list = CalviVio.Singleton<GameDataManager>.Instance.GameData.items.FindAll(x => x.itemType == (int)itemType);

            return list;
        }

        /// <summary>
        /// 指定したアイテムを削除する
        /// </summary>
        public static bool DeleteItem(ItemType itemType, int id, int amount = 1)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;

            var itemList = gamedata.items.Where(x => x.GetItemType() == itemType && x.id == id).ToList();

            // Too few matches returns false before anything is deleted, so a delete is all or
            // nothing. An amount of 0 deletes nothing and returns true.
            if (itemList.Count < amount)
                return false;

            // Takes the first amount matches in list order, which are the earliest added, and
            // deletes each by its guid.
            itemList.GetRange(0, amount).ForEach(x => gamedata.DeleteItemData(x.guid));

            return true;
        }

        /// <summary>
        /// 全てのユーザーアイテムデータを取得
        /// </summary>
        public static List<UserItemData> GetUserItems()
        {
            var allUserItems = new List<UserItemData>();

            // Only Weapon items are wrapped here.
            var items = GetItems(ItemType.Weapon);

            foreach (var item in items)
            {
                var userItem = new UserItemData(item);
                allUserItems.Add(userItem);
            }

            return allUserItems;
        }

		public static bool IsLimitInventory()
		{
            int Weapon = GetItems(ItemType.Weapon).Count;
            int Armor= GetItems(ItemType.Armor).Count;
            int Accessory = GetItems(ItemType.Accessory).Count;
			int Consume= GetItems(ItemType.Consume).Count;
            if (GameDataPlayer.inventoryMax <= Weapon )
                return true;
            // Armor and accessories share one limit: with inventoryMax 100, 60 armor plus 40
            // accessories returns true. Weapons and consumables are each checked on their own.
            if(GameDataPlayer.inventoryMax<= Armor + Accessory)
				return true;
			if (GameDataPlayer.inventoryMax <= Consume)
				return true;

			return false;
		}
    }
}
