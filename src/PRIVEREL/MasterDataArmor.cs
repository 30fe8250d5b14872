/*
 * Loads the armor base records and per-level armor parameters from a single workbook and answers
 * lookups by armor id, or by armor id and level. The level rows feed ArmorStatusParameter.Setup,
 * which reads defence from them.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// 防具マスターパラメータデータ。
    /// </summary>
    public class ArmorParameterData
    {
        /// <summary>
        /// 防具ID。
        /// </summary>
        public int armorId;

        /// <summary>
        /// 価格。
        /// </summary>
        public int price;

        /// <summary>
        /// レベル。
        /// </summary>
        public int level;

        /// <summary>
        /// 防御力。
        /// </summary>
        public int defence;
    }

    /// <summary>
    /// 防具マスターデータ管理クラス。
    /// </summary>
    public class MasterDataArmor : CalviVio.Singleton<MasterDataArmor>
    {
        /// <summary>
        /// Holds one row per armor and level pair; lookups match on both fields together.
        /// </summary>
        private List<ArmorParameterData> parameterTable = new List<ArmorParameterData>();
        private List<ArmorData> armors = new List<ArmorData>();

        /// <summary>
        /// Both sheets come from the same workbook text, which is read once.
        /// </summary>
        public MasterDataArmor()
        {
            LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataArmor");
            string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataArmor", true);
            armors = ExcelJsonLoader.LoadFromJson<List<ArmorData>>(json, "armors");
            // If the "parameterTable" sheet is missing, this field becomes null and every level
            // lookup throws.
            parameterTable = ExcelJsonLoader.LoadFromJson<List<ArmorParameterData>>(json, "parameterTable");
        }

        /// <summary>
        /// 全防具データ・リスト参照。
        /// </summary>
        /// <returns>防具データ・リスト。</returns>
        public List<ArmorData> GetArmorDataList()
        {
            return armors;
        }

        /// <summary>
        /// 指定防具IDの防具データ参照。
        /// </summary>
        /// <param name="armorId">指定防具ID。</param>
        /// <returns>防具データ。未検出なら、null。</returns>
        public ArmorData GetArmorData(int armorId)
        {
            // Returns the first match by armorId, or null if none matches.
            return armors.Find(x => x.armorId == armorId);
        }

        /// <summary>
        /// 指定防具IDと指定レベルの防具パラメータデータ参照。
        /// </summary>
        /// <param name="id">指定防具ID。</param>
        /// <param name="level">指定レベル。</param>
        /// <returns>防具データ。未検出なら、null。</returns>
        public ArmorParameterData GetArmorParameterData(int id, int level)
        {
            // For id 3 and level 2, returns the first row with armorId 3 and level 2; with no such
            // row it returns null, which the status setup cannot handle.
            return parameterTable.Find(x => x.armorId == id && x.level == level);
        }
    }
}
