/*
 * Loads the per-level pet parameter rows and the pet records, keying the records by PetId cast
 * from each record's index. PetStatusParameter.Setup reads both: the record for type and skill
 * probability, and the level row for strength and healing.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// ペットマスターパラメータデータ。
    /// </summary>
    public class PetParamData
    {
        /// <summary>
        /// 識別ID。
        /// </summary>
        public int index;

        /// <summary>
        /// レベル。
        /// </summary>
        public int level;

        /// <summary>
        /// 価格。
        /// </summary>
        public int price;

        /// <summary>
        /// 力の補正値。
        /// </summary>
        public int strength;

        /// <summary>
        /// HPの回復量。
        /// </summary>
        public float healHitpoint;

        /// <summary>
        /// BPの回復量。
        /// </summary>
        public float healBattlePoint;

        /// <summary>
        /// 敵に与えるダメージのスケール値。
        /// </summary>
        public float damageScale;

        /// <summary>
        /// ペットドロップ率上昇のスケール値。
        /// </summary>
        public float dropScale;
    }

    /// <summary>
    /// ペットマスターデータ管理クラス。
    /// </summary>
    public class MasterDataPet : CalviVio.Singleton<MasterDataPet>
    {
        /// <summary>
        /// Keyed by the enum cast of each record's index, so lookups by int must be cast the same
        /// way.
        /// </summary>
        private Dictionary<PetId, PetData> pets = new Dictionary<PetId, PetData>();

        private List<PetParamData> parameterTable = new List<PetParamData>();

        public MasterDataPet()
        {
            LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataPet");
            string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataPet", true);
            parameterTable = ExcelJsonLoader.LoadFromJson<List<PetParamData>>(json, "parameterTable");
            var petList = ExcelJsonLoader.LoadFromJson<List<PetData>>(json, "pets");
            // Add throws ArgumentException on a duplicate index in the "pets" sheet.
            for (int i = 0, max = petList.Count; i < max; i++)
            {
                var data = petList[i];
                pets.Add((PetId)data.index, data);
            }
        }

        /// <summary>
        /// ペットデータ全リストを参照。
        /// </summary>
        /// <returns></returns>
        public Dictionary<PetId, PetData> GetPets()
        {
            // Returns the live dictionary, so changes made by a caller affect every later lookup.
            return pets;
        }

        /// <summary>
        /// ペットIDのデータを参照する。
        /// </summary>
        /// <param name="petId"></param>
        /// <returns></returns>
        public PetData GetPetData(int petId)
        {
            // An int with no matching entry throws KeyNotFoundException.
            return pets[(PetId)petId];
        }

        /// <summary>
        /// ペットパラデータ。
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public PetParamData GetPetParamData(int index, int level)
        {
            // index here is the pet's index; returns null when that pet has no row at the given
            // level.
            return parameterTable.Find(x => x.index == index && x.level == level);
        }
    }
}
