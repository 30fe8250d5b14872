/*
 * Loads the accessory master table once, when the singleton instance is constructed, and serves
 * lookups from memory.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// アクセサリマスターデータ管理クラス。
    /// </summary>
    public class MasterDataAccessory : CalviVio.Singleton<MasterDataAccessory>
    {
        private List<AccessoryData> accessories = new List<AccessoryData>();

        public MasterDataAccessory()
        {
            // The copy step runs before the load so that the persistent-data file can be read on
            // the next line.
            LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataAccessory");
            string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataAccessory", true);
            accessories = ExcelJsonLoader.LoadFromJson<List<AccessoryData>>(json, "accessories");
        }

        /// <summary>
        /// 指定アクセサリIDのアクセサリデータ参照。
        /// </summary>
        /// <param name="accessoryId">指定アクセサリID。</param>
        /// <returns>アクセサリデータ。未発見ならnull。</returns>
        public AccessoryData GetAccessoryData(int accessoryId)
        {
            // Returns the first accessory whose accessoryId matches; later duplicates are never
            // reached.
            return accessories.Find(x => x.accessoryId == accessoryId);
        }

        /// <summary>
        /// 全アクセサリデータ・リスト参照。
        /// </summary>
        /// <returns>アクセサリデータ・リスト。</returns>
        public List<AccessoryData> GetAccessoryDataList()
        {
            // Returns the stored list itself, so any change a caller makes is seen by every later
            // lookup.
            return accessories;
        }

    }
}
