/*
 * Loads the player level table and looks up a row by level number; GameDataStatus uses this table
 * for the player's current level.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// プレイヤーマスターデータ。
    /// </summary>
    public class MasterDataPlayer : CalviVio.Singleton<MasterDataPlayer>
    {
        private List<PlayerLevelData> levelTable = new List<PlayerLevelData>();

        public MasterDataPlayer()
        {
            LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataPlayer");
            string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataPlayer", true);
            levelTable = ExcelJsonLoader.LoadFromJson<List<PlayerLevelData>>(json, "levelTable");
        }

        public List<PlayerLevelData> GetLevelTable()
        {
            return levelTable;
        }

        public PlayerLevelData GetPlayerLevelData(int level)
        {
            // Returns the first row whose level matches, or the default value when none matches.
            return levelTable.Find(x => x.level == level);
        }
    }
}
