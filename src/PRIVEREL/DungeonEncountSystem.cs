/*
 * Picks the monster met on a battle chip and rolls what it drops, storing both in a
 * DungeonBattleLog. Encount draws one monster from the master list for the area, dungeon,
 * difficulty and type ("monster" or "boss") by weighted tickets. LotteryDrop then turns that
 * monster's five drop slots into tickets scaled by the job skill and the RaccoonDog pet's drop
 * scale, pads them to 100 with misses and shuffles. A drawn coin drop is finally raised by the job
 * coin skill.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

namespace PRIVEREL
{
    /// <summary>
    /// エンカウントシステムクラス
    /// </summary>
    public class DungeonEncountSystem
    {
        /// <summary>
        /// ドロップデータを作成する(ドロップの抽選テーブルを作る)
        /// </summary>
        static DungeonDropData LotteryDrop(DungeonMonsterData monster)
        {
            Debug.Log(string.Format("<color=#7cfc00>敵ドロップ抽選 - {0} </color>", monster.monsterId));
            // ペットのスキルレベルと表を取得し積算ドロップ確率をだす
            PetStatus petStatus = GameDataManager.Instance.GetPet(PetId.RaccoonDog);
            // paramData is fetched for the pet's current level even while the pet is locked; it is
            // read only once the unlock and level checks below pass.
            var paramData = MasterDataPet.Instance.GetPetParamData((int)PetId.RaccoonDog, petStatus.level);

            int missCount = 0;
            List<DungeonDropData> queue = new List<DungeonDropData>();

            ///敵のDrop要素毎に積算する
            var elements = new[]
            {
                new {
                    dropType = monster.dropType01,
                    value = monster.dropValue01,
                    rate = monster.dropRate01,
                    rare = monster.dropRare01,
                },
                new {
                    dropType = monster.dropType02,
                    value = monster.dropValue02,
                    rate = monster.dropRate02,
                    rare = monster.dropRare02,
                },
                new {
                    dropType = monster.dropType03,
                    value = monster.dropValue03,
                    rate = monster.dropRate03,
                    rare = monster.dropRare03,
                },
                new {
                    dropType = monster.dropType04,
                    value = monster.dropValue04,
                    rate = monster.dropRate04,
                    rare = monster.dropRare04,
                },
                new {
                    dropType = monster.dropType05,
                    value = monster.dropValue05,
                    rate = monster.dropRate05,
                    rare = monster.dropRare05,
                }};
            foreach (var element in elements)
            {
                // A slot with value 0 or type None is unused and adds no tickets.
                if (element.value == 0 || element.dropType == DungeonDropItemType.None) continue;

                // ジョブスキルを反映する。基本的にupなのでダウンは考えない。
                int correctedRate = JobSkillStatus.Instance.TretureChanceSkillUp(element.rate);

                // ペットを解放して 倍率 があれば、
                if (petStatus.unlocked && petStatus.level > 0)
                   correctedRate = (int)((float)correctedRate * paramData.dropScale);

                // ドロップ選択肢に積む
                for (int i = 0; i < correctedRate; ++i)
                {
                    // There is one ticket per corrected rate point: if the skill turns rate 10
                    // into 12 and dropScale is 1.5, (int)18.0 gives 18 tickets. Each ticket still
                    // stores the uncorrected rate in itemDropRate.
                    DungeonDropData data = new DungeonDropData();
                    data.itemType = element.dropType;
                    data.itemValue = element.value;
                    data.itemDropRate = element.rate;
                    data.itemRare = element.rare;

                    queue.Add(data);
                }
            }
            // 100にする
            if (queue.Count < 100)
            {
                // missCount stays 0 when the tickets reach 100, so the miss log then prints 0.
                missCount = 100 - queue.Count;
                // Padding with None tickets makes the total 100 so the tickets read as percent
                // chances; when boosted rates reach 100 or more, no misses are added and some drop
                // is certain.
                for (int i = 0; i < missCount; ++i)
                {
                    DungeonDropData data = new DungeonDropData();
                    data.itemType = DungeonDropItemType.None;

                    queue.Add(data);
                }
            }

            // Ordering by fresh Guids shuffles the pool and the first element is the result, so
            // each ticket is equally likely; First needs at least one ticket, which the padding to
            // 100 guarantees.
            var lotteryItemData = queue.OrderBy(x => System.Guid.NewGuid()).First();
            if (lotteryItemData.itemType != DungeonDropItemType.None)
            {
                Debug.Log(string.Format("<color=#7cfc00>敵泥抽選 : アタリ！ type<{0}> id<{1}> </color>", lotteryItemData.itemType, lotteryItemData.itemValue));
            }
            else
            {
                Debug.Log("<color=#7cfc00>敵泥抽選 : ハズレ！ [" + missCount + "]% </color>");
            }
            return CreateDataAndApplySkillEffect(lotteryItemData);
        }

        /// <summary>
        /// Same coin adjustment as the treasure chest path: only Coin drops have itemValue passed
        /// through coinGetSkillUp.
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

        //! エンカウントを抽選する
        static DungeonMonsterData Encount(
            int areaId, int dungeonId, Difficulty difficulty,
            string monsterType
        )
        {
            Debug.Log("<color=#ff8c00>DungeonEncountSystem.Encount</color>");

            List<DungeonMonsterData> monsterList = MasterDataDungeon.Instance.GetDungeonMonsterDataList(areaId, dungeonId, difficulty, monsterType);

            List<DungeonMonsterData> queue = new List<DungeonMonsterData>();
            foreach (var monster in monsterList)
            {
                // Each monster gets encounterRate tickets with no padding, so rates are relative
                // weights and some monster is always met; rates 3 and 1 give 75% and 25%. First
                // needs at least one monster with a positive rate.
                for (int i = 0; i < monster.encounterRate; ++i)
                {
                    queue.Add(monster);
                }
            }

            DungeonMonsterData result = queue.OrderBy(x => System.Guid.NewGuid()).First();
            Debug.Log(string.Format("<color=#ff8c00>DungeonEncountSystem.Encount result -> [{0}] {1}%</color>", result.monsterId, result.encounterRate));
            return result;
        }

        /// <summary>
        /// 遭遇したバトルログを作成
        /// </summary>
        public static DungeonBattleLog CreateMonsterBattleLog(DungeonChipId chipId, int chipX, int chipY, int areaId, int dungeonId, Difficulty difficulty)
        {
            var battleLog = new DungeonBattleLog();
            battleLog.chipId = chipId;
            battleLog.chipX = chipX;
            battleLog.chipY = chipY;
            battleLog.monster = Encount(areaId, dungeonId, difficulty, "monster");
            // The drop is rolled from the monster just chosen, so Encount must run first.
            battleLog.drop = LotteryDrop(battleLog.monster);
            return battleLog;
        }

        /// <summary>
        /// 遭遇したバトルログを作成
        /// </summary>
        public static DungeonBattleLog CreateBossBattleLog(DungeonChipId chipId, int areaId, int dungeonId, Difficulty difficulty, int chipX, int chipY)
        {
            var battleLog = new DungeonBattleLog();
            battleLog.chipId = chipId;
            battleLog.chipX = chipX;
            battleLog.chipY = chipY;
            // Works like CreateMonsterBattleLog but draws from the "boss" list; its parameters put
            // the chip coordinates last.
            battleLog.monster = Encount(areaId, dungeonId, difficulty, "boss");
            battleLog.drop = LotteryDrop(battleLog.monster);
            return battleLog;
        }
    }
}
