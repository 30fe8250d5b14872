/*
 * Builds a skill dictionary keyed by each record's index and serves lookups from it.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// スキル情報マスター管理クラス。
    /// </summary>
    public class MasterDataSkill : CalviVio.Singleton<MasterDataSkill>
    {
        private Dictionary<int, SkillData> skills = new Dictionary<int, SkillData>();

        private MasterDataSkill()
        {
            // The skills sheet is read from the same workbook file that holds the weapon data.
            LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataWeapon");
            string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataWeapon", true);
            var skillList = ExcelJsonLoader.LoadFromJson<List<SkillData>>(json, "skills");
            for (int i = 0, max = skillList.Count; i < max; i++)
            {
                var data = skillList[i];
                // Duplicate index values throw ArgumentException during construction.
                skills.Add(data.index, data);
            }
        }

        public SkillData GetSkillData(int index)
        {
            // An unknown index throws KeyNotFoundException.
            return skills[index];
        }
    }
}
