/*
 * Loads the medal barter table and finds an offer by item type and item id.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// マスターデータ・交換ショップデータ。
    /// </summary>
    public class BarterShopData
    {
        /// <summary>
        /// ショップの識別子。
        /// </summary>
        public int ShopId;
        
        /// <summary>
        /// アイテムのタイプ。
        /// </summary>
        public ItemType itemType;

        /// <summary>
        /// アイテムのID。
        /// </summary>
        public int itemId;

        /// <summary>
        /// 必要とされるメダルの数。
        /// </summary>
        public int medal;

        /// <summary>
        /// 一日の交換制限。
        /// </summary>
        public int ItemLimit;
    }

    /// <summary>
    /// マスターデータ管理クラス。ショップ
    /// </summary>
    public class MasterDataShop : CalviVio.Singleton<MasterDataShop>
    {
        private List<BarterShopData> barterTable = new List<BarterShopData>();

        public MasterDataShop()
        {
            LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataShop");
            string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataShop", true);
            // A missing "barterTable" sheet leaves the list null, and both getters then fail or
            // return null.
            barterTable = ExcelJsonLoader.LoadFromJson<List<BarterShopData>>(json, "barterTable");
        }

        /// <summary>
        /// 交換ショップデータリスト参照。
        /// </summary>
        /// <returns></returns>
        public List<BarterShopData> GetBarterShopDataList()
        {
            // Returns the stored list itself, not a copy.
            return barterTable;
        }
 
        public BarterShopData GetBarterShopData(ItemType itemType,int itemId)
        {
            // ShopId is not part of the match, so when several shops offer the same item type and
            // id, only the first row in sheet order is returned.
            return barterTable.Find(x => x.itemType == itemType && x.itemId == itemId);
        }
    }

}
