/*
 * Indexes the monster table by each record's index field and builds asset bundle names from a
 * monster's skeleton and color.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// モンスターマスターデータ管理クラス。
    /// </summary>
    public class MasterDataMonster : CalviVio.Singleton<MasterDataMonster>
    {
        private Dictionary<int, MonsterData> monsters = new Dictionary<int, MonsterData>();

        public MasterDataMonster()
        {
            LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataMonster");
            string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataMonster", true);
            var mosnterList = ExcelJsonLoader.LoadFromJson<List<MonsterData>>(json, "monsters");
            // Dictionary.Add throws ArgumentException if two rows share the same index, so index
            // values must be unique in the sheet.
            for (int i = 0; i < mosnterList.Count; i++)
            {
                var data = mosnterList[i];
                monsters.Add(data.index, data);
            }
        }

        /// <summary>
        /// 指定モンスターIDのモンスターデータ参照。
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public MonsterData GetMonsterData(int id)
        {
            // An id that is not in the table throws KeyNotFoundException rather than returning
            // null.
            return monsters[id];
        }

        /// <summary>
        /// Assetbundle名を指定モンスターマスターから取得
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string GetMonsterAssetBundleName(MonsterData data)
        {
            string assetbundleName = string.Empty;
            
            // color is formatted with at least two digits: skeleton "abc" with color 7 gives
            // "spineuniqueskeleton/abc07", and color 12 gives "abc12".
            assetbundleName = "spineuniqueskeleton/" + data.skeleton + data.color.ToString("D2");

            

            return assetbundleName;
        }
    }
}
