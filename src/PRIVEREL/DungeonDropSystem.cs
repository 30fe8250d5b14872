/*
 * Builds the DungeonDropData for a dungeon treasure chest, either from a fixed chip whose type
 * maps to an item category or by a weighted draw over the master drop table for the area, dungeon
 * and difficulty. Both paths end in CreateDataAndApplySkillEffect, which raises coin amounts
 * through the job skill and passes other types through unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

namespace PRIVEREL
{
    /// <summary>
    /// ダンジョン内宝箱 ドロップシステム
    /// </summary>
    public class DungeonDropSystem
    {
        //! 宝箱からのドロップを作成
        public static DungeonDropData CreateDungeonDropData(int areaId, int dungeonId, Difficulty difficulty, DungeonChipId chipId, int itemValue)
        {
            DungeonDropItemType itemType = DungeonDropItemType.None;
            // Each treasure chip maps to one drop category; any other chip logs a warning and
            // leaves the type as None, yet a record is still built and returned.
            switch (chipId)
            {
                case DungeonChipId.GimmickTresureWeapon: itemType = DungeonDropItemType.Weapon; break;
                case DungeonChipId.GimmickTresureArmor: itemType = DungeonDropItemType.Armor; break;
                case DungeonChipId.GimmickTresureAccessory: itemType = DungeonDropItemType.Accessory; break;
                case DungeonChipId.GimmickTresureCoin: itemType = DungeonDropItemType.Coin; break;
                case DungeonChipId.GimmickTresureItem: itemType = DungeonDropItemType.Consume; break;
                case DungeonChipId.GimmickTresureMedal: itemType = DungeonDropItemType.Medal; break;
                default: Debug.LogWarning("想定されていないチップタイプ[" + chipId + "]"); break;
            }
            DungeonDropData dropdata = new DungeonDropData()
            {
                areaId = areaId,
                dungeonId = dungeonId,
                difficulty = (int)(difficulty),
                itemValue = itemValue,
                itemType = itemType,
            };
            dropdata = CreateDataAndApplySkillEffect(dropdata);
            return dropdata;
        }

        /// <summary>
        /// Only Coin drops are changed, with itemValue replaced by the result of coinGetSkillUp;
        /// every other type comes back with the same values.
        /// </summary>
        private static DungeonDropData CreateDataAndApplySkillEffect(DungeonDropData basedata)
        {
            var result = basedata;
            switch (result.itemType)
            {
                case DungeonDropItemType.Coin:
                    result.itemValue = JobSkillStatus.Instance.coinGetSkillUp(result.itemValue);
                    break;
                default:
                    break;
            }
            return result;
        }

        //! ドロップ宝箱の中身をランダム抽選
        public static DungeonDropData LotteryRandomTresure(int areaId, int dungeonId, Difficulty difficulty)
        {
            Debug.Log("DungeonLotterySystem.LotteryItem");

            List<DungeonDropData> DropDataList = MasterDataDungeon.Instance.GetDungeonDropDataList(areaId, dungeonId, difficulty);

            // 抽選テーブルを作成
            List<DungeonDropData> queue = new List<DungeonDropData>();
            foreach (var drop in DropDataList)
            {
                // Each entry gets itemDropRate tickets, so an entry with rate 30 fills 30 slots,
                // and a rate of 0 or below adds none.
                for (int i = 0; i < drop.itemDropRate; ++i)
                {
                    queue.Add(drop);
                }
            }

            // 母数を100にする
            if (queue.Count < 100)
            {
                // Blank None tickets pad the pool to 100 so each rate reads as a percentage: rates
                // totalling 60 leave 40 misses. If the rates already total 100 or more, no padding
                // is added and no miss can be drawn.
                int missCount = 100 - queue.Count;
                for (int i = 0; i < missCount; ++i)
                {
                    queue.Add(new DungeonDropData() { itemType = DungeonDropItemType.None });
                }
            }

            // シャッフルして先頭に来たものを読む抽選
            DungeonDropData resultItemData = queue.OrderBy(x => System.Guid.NewGuid()).FirstOrDefault();

            if (resultItemData.itemType != DungeonDropItemType.None)
            {
                Debug.Log("DungeonLotterySystem.LotteryItem -> result : " + resultItemData.itemType);
            }
            else
            {
                Debug.Log("DungeonLotterySystem.LotteryItem -> result : ハズレ！");
            }
            // ドロップの種類によって補正がかかるかもしれないので用意
            resultItemData = CreateDataAndApplySkillEffect(resultItemData);
            return resultItemData;
        }
    }
}
