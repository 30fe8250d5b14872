/*
 * Builds equipment and companion status values for a given id and level, and exposes the player's
 * base parameters and job-skill adjustments. Each struct's Setup copies fields from the weapon,
 * armor or pet master-data singletons. The static GameDataStatus helpers create a struct, fill it,
 * and return a copy. The job-skill helpers pass values through JobSkillStatus and return the
 * adjusted result.
 */
using UnityEngine;

namespace PRIVEREL
{
    public struct WeaponStatusParam
    {
        public int itemId;
        public int type;
        public int level;
        public int attack;
        public int durability;
        public int useBattlePoint;
        public int time;
        public int skillA;
        public int skillB;
        /// <summary>
        /// Reads the weapon-level row for type and the level row for combat values, so both lookups
        /// must succeed for the same itemId.
        /// </summary>
        public void Setup(int itemId, int level)
        {
            this.itemId = itemId;
            this.level = level;
            WeaponData weaponData = MasterDataWeapon.Instance.GetWeaponData(itemId);
            this.type = weaponData.type;
            WeaponParameterData parameter = MasterDataWeapon.Instance.GetWeaponParameterData(itemId, level);
            this.attack = parameter.attack;
            this.durability = parameter.durability;
            this.useBattlePoint = parameter.useBp;
            this.time = parameter.time;
            this.skillA = parameter.skillA;
            this.skillB = parameter.skillB;
        }
    }

    public struct ArmorStatusParameter
    {
        public int armorId;
        public int level;
        public int defence;
        public void Setup(int armorId, int level)
        {
            this.armorId = armorId;
            this.level = level;
            // GetArmorParameterData returns null when no row matches this id and level, so reading
            // defence then throws NullReferenceException.
            ArmorParameterData parameter = MasterDataArmor.Instance.GetArmorParameterData(armorId, level);
            this.defence = parameter.defence;
        }
    }

    public struct PetStatusParameter
    {
        public int petId;
        public int type;
        public int level;
        public int strength;
        public float skillProb;
        public float healHitPoint;
        public float healBattlePoint;

        public void Setup(int petId, int level)
        {
            this.petId = petId;
            this.level = level;
            // GetPetData indexes a dictionary, so an unknown petId throws KeyNotFoundException
            // before the level row is read.
            PetData petData = MasterDataPet.Instance.GetPetData(petId);
            this.type = petData.type;
            PetParamData parameter = MasterDataPet.Instance.GetPetParamData(petId, level);
            this.strength = parameter.strength;
            // skillProb comes from the per-pet record, so it stays the same at every level;
            // strength and both heal values come from the per-level row.
            this.skillProb = petData.skillProb;
            this.healHitPoint = parameter.healHitpoint;
            this.healBattlePoint = parameter.healBattlePoint;
        }
    }

    public class GameDataStatus
    {
        /// <summary>
        /// 現在の武器ステータスの取得
        /// </summary>
        /// <returns>現在の武器ステータス</returns>
        public static WeaponStatusParam GetWeaponStatusParam(int weaponId, int level)
        {
            // Setup mutates this local struct in place; the filled value is then returned by copy,
            // so later changes by the caller do not reach any stored state.
            WeaponStatusParam status = new WeaponStatusParam();
            status.Setup(weaponId, level);
            return status;
        }

        /// <summary>
        /// 現在の防具ステータスの取得
        /// </summary>
        /// <returns>現在の防具ステータス</returns>
        public static ArmorStatusParameter GetArmorStatusParam(int Armorid, int level)
        {
            ArmorStatusParameter status = new ArmorStatusParameter();
            status.Setup(Armorid, level);
            return status;
        }

        /// <summary>
        /// 現在の相棒ステータスの取得
        /// </summary>
        /// <returns>現在の相棒ステータス</returns>
        public static PetStatusParameter GetPetStatusParam(int petId, int level)
        {
            PetStatusParameter status = new PetStatusParameter();
            status.Setup(petId, level);
            return status;
        }

        /// <summary>
        /// プレイヤー自身の初期ステイタスを取得
        /// </summary>
        /// <returns></returns>
        static public JobParameterData GetPlayerOriginParameter()
        {
            // Looks up the parameter row for the current job at the player's current level; a job
            // with no rows throws KeyNotFoundException, and a missing level yields null.
            Job job = GameDataJob.GetCurrentJob();
            PlayerLevelData levelTable = GameDataPlayer.GetPlayerLevelData();
            JobParameterData Originparam = MasterDataJobParameter.Instance.GetParameterData(job, levelTable.level);
            return Originparam;
        }         
    

        /// <summary>
        /// 現在レベルのJobスキルステータス上昇値の取得（各キャラりょく値上昇値）
        /// </summary>
        /// <returns></returns>
        static public JobParameterSkillUp GetJobParamSkillUp()
        {
            Job job = GameDataJob.GetCurrentJob();
            JobParameterSkillUp jpsu = new JobParameterSkillUp();
            return jpsu;
        }

        static public JobParameterData GetSellectJobStatusUp(JobParameterData jobStatus)
        {
            return JobSkillStatus.Instance.characterJobSkillUp(jobStatus);
        }
        
        /// <summary>
        /// param is a struct copy, so the caller's value changes only if it assigns the returned
        /// result.
        /// </summary>
        static public WeaponStatusParam GetweaponjobStatusUp(string tag, WeaponStatusParam param)
        {
            param = JobSkillStatus.Instance.weaponJobSkillUp(tag, param);
            return param;
        }
        public static float GetHealHitpointPerBattleJobSkill(float HealHp)
        {
            HealHp = JobSkillStatus.Instance.healHitpointPerBattle(HealHp);
            return HealHp;
        }
        public static float GetHealBattlePointPerBattleJobSkill(float Battlepoint)
        {
            Battlepoint = JobSkillStatus.Instance.healBattlepointPerBattle(Battlepoint);
            return Battlepoint;
        }
    }
}
