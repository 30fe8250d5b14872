/*
 * Static helpers that read and update per-dungeon QuestProgress entries in the shared GameData.
 * GetQuestProgress is get-or-create, so lookups through it, including GetQuestStatus and
 * GetAreaQuestStatus, can add entries for unseen dungeons. A status only moves to an equal or
 * higher value unless forced. Clearing Normal opens key-linked dungeons and Hard, and clearing
 * Hard opens VeryHard. Starting a quest checks and spends action points through GameDataPlayer
 * before marking it Played. Drop logs per tile and item live inside each progress entry and use
 * the same get-or-create pattern.
 */
using System.Linq;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
    public class GameDataQuest
    {

        // ================================================================================
        #region プログレスデータ

        public static QuestProgress GetQuestProgress(int areaId, int dungeonId)
        {
            var gameData = GameDataManager.Instance.GameData;
            var questProgress = gameData.questProgresses.Find(_ =>
            {
                return _.areaId == areaId && _.dungeonId == dungeonId;
            });
            // A new entry starts with QuestProgress's default statuses and is stored, so it will
            // be saved.
            if (questProgress == null)
            {
                questProgress = new QuestProgress();
                questProgress.areaId = areaId;
                questProgress.dungeonId = dungeonId;
                gameData.questProgresses.Add(questProgress);
            }
            return questProgress;
        }

        public static QuestStatus GetQuestStatus(int areaId, int dungeonId, Difficulty difficulty)
        {
            var questProgress = GetQuestProgress(areaId, dungeonId);
            return questProgress.GetStatusDifficulty(difficulty);
        }

        public static void SetQuestProgress(int areaId, int dungeonId, Difficulty difficulty, QuestStatus status, bool forceChange = false)
        {
            var gameData = GameDataManager.Instance.GameData;

            var questProgress = GetQuestProgress(areaId, dungeonId);
            var current = GetQuestStatus(areaId, dungeonId, difficulty);
            
            // Equal or higher status values replace the current one. Lower values are logged and
            // ignored unless forceChange is true.
            if (current <= status || forceChange == true)
            {
                questProgress.SetStatus(difficulty, status);
            }
            else
            {
                Debug.LogWarning(string.Format("クエストの進捗は逆行できません {0} -> {1}", current, status));
            }
        }

        public static void CheckOpenKeyQuestint(int areaId, int dungeonId)
        {
            var gameData = GameDataManager.Instance.GameData;
            // Uses Find rather than GetQuestProgress, so an area/dungeon pair without an entry
            // gives null here.
            var progress = gameData.questProgresses.Find(_ =>
                {
                    return _.areaId == areaId && _.dungeonId == dungeonId;
                });

            if (progress.GetStatusDifficulty(Difficulty.Normal) == QuestStatus.Cleared)
            {
                // ノーマルがクリアしていたら鍵クエストを開ける
                var list = MasterDataDungeon.Instance.GetDungeonDataList();
                // Dungeons keyed to this one: each still Hide on Normal becomes New, and ones
                // already visible keep their status.
                var keys = list.FindAll(_ => { return _.keyAreaId == areaId && _.keyDungeonId == dungeonId; });
                if (keys != null)
                {
                    foreach (var k in keys)
                    {
                        var state = GetQuestProgress(k.areaId, k.dungeonId);
                        if (state.GetStatusDifficulty(Difficulty.Normal) == QuestStatus.Hide)
                        {
                            SetQuestProgress(k.areaId, k.dungeonId, Difficulty.Normal, QuestStatus.New);
                        }
                    }
                }
            }

            // Hard just set to New does not satisfy the VeryHard check below; VeryHard opens only
            // once Hard itself is Cleared.
            if (progress.GetStatusDifficulty(Difficulty.Normal) == QuestStatus.Cleared && 
                progress.GetStatusDifficulty(Difficulty.Hard) == QuestStatus.Hide)
            {
                progress.SetStatus(Difficulty.Hard, QuestStatus.New);
            }

            if (progress.GetStatusDifficulty(Difficulty.Hard) == QuestStatus.Cleared && 
                progress.GetStatusDifficulty(Difficulty.VeryHard) == QuestStatus.Hide)
            {
                progress.SetStatus(Difficulty.VeryHard, QuestStatus.New);
            }

        }


        public static int GetProgressArea()
        {
            var gameData = GameDataManager.Instance.GameData;
            if (gameData.questProgresses.Count == 0)
            {
                // No entries yet means the player is in area 1.
                return 1;
            }

            var where = gameData.questProgresses.Where(_ =>
               { return _.GetStatusAll() != QuestStatus.Hide; });
            // Highest area with any visible dungeon; area 1 when every entry is Hide.
            var qp = where.OrderByDescending(_ => { return _.areaId; }).FirstOrDefault();

            return qp == null ? 1 : qp.areaId;
        }

        // エリア全体のステータスを取得
        public static QuestStatus GetAreaQuestStatus(int areaId)
        {
            bool exist_new = false;
            bool cleared_all = true;
            // GetQuestProgress below creates entries for any of the area's dungeons not yet
            // tracked.
            var dlist = MasterDataDungeon.Instance.GetDungeonDataList(areaId);

            foreach (var d in dlist)
            {
                var quest = GetQuestProgress(d.areaId, d.dungeonId);

                if (quest == null)
                {
                    cleared_all = false;
                    break;
                }

                if (quest.GetStatusNormal() == QuestStatus.New)
                {
                    exist_new = true;
                }


                if (quest.GetStatusAll() != QuestStatus.Cleared)
                {
                    cleared_all = false;
                }


            }

            // Any dungeon New on Normal makes the area New. Otherwise the area is Cleared only
            // when every dungeon's overall status is Cleared, else Played; an area with no
            // dungeons gives Cleared.
            if (exist_new)
            {
                return QuestStatus.New;
            }

            return cleared_all ? QuestStatus.Cleared : QuestStatus.Played;
        }

        public static bool IsOpenArea(int areaId)
        {
            var gameData = GameDataManager.Instance.GameData;
            // Unlike the methods above, this lookup never creates entries.
            return gameData.questProgresses.Any(_ => { return _.areaId == areaId && _.GetStatusAll() != QuestStatus.Hide; });
        }

        public static bool IsPlayQuest(int areaId, int dungeonId, Difficulty difficulty)
        {
            var gameData = GameDataManager.Instance.GameData;
            var dld = MasterDataDungeon.Instance.GetDungeonLevelData(areaId, dungeonId, difficulty);
            var needActionPoint = dld.actionPoint;

            // Current AP is derived from the recovery time, then compared with the dungeon's cost
            // on this difficulty.
            int ap = GameDataPlayer.GetActionPoint();

            if (ap < needActionPoint)
            {
                return false;
            }

            return true;
        }

        public static bool StartQuest(int areaId, int dungeonId, Difficulty difficulty)
        {
            var gameData = GameDataManager.Instance.GameData;
            var dld = MasterDataDungeon.Instance.GetDungeonLevelData(areaId, dungeonId, difficulty);
            bool ret = IsPlayQuest(areaId, dungeonId,  difficulty);
            if (!ret)
            {
                return false;
            }

            // AP are spent before the status changes, so a failed spend leaves progress untouched.
            if (!GameDataPlayer.DecreaceActionPoint(dld.actionPoint))
            {
                return false;
            }

            // Played is recorded subject to the equal-or-higher rule in SetQuestProgress.
            SetQuestProgress(areaId, dungeonId, difficulty, QuestStatus.Played);

            return true;
        }
        #endregion


        public static void SetQuestDropLog(int areaId, int dungeonId, Difficulty difficulty, int mapChipX, int mapChipY, DungeonDropItemType dropItemType, int itemIndex, bool isPickup)
        {
            var gameData = GameDataManager.Instance.GameData;
            var progress = GetQuestProgress(areaId, dungeonId);
            // Gets or creates the log, then sets its pickup flag.
            var log = GetQuestDropLog(areaId, dungeonId, difficulty, mapChipX, mapChipY, dropItemType, itemIndex);
            log.isPickup = isPickup;
        }
        public static QuestDropLog GetQuestDropLog(int areaId, int dungeonId, Difficulty difficulty, int mapChipX, int mapChipY, DungeonDropItemType dropItemType, int itemIndex)
        {
            var progress = GetQuestProgress(areaId, dungeonId);
            var log = progress.dropLogs.Find(_ =>
                {
                    // The log is matched on difficulty, tile and drop identity; area and dungeon
                    // come from the progress entry that owns the list.
                    return _.difficulty == difficulty && _.mapchipX == mapChipX && _.mapchipY == mapChipY && _.dropItemType == dropItemType && _.itemIndex == itemIndex;
                });
            if (log == null)
            {
                log = new QuestDropLog();
                progress.dropLogs.Add(log);
                // New logs start as not picked up.
                log.Setup(areaId, dungeonId, difficulty, mapChipX, mapChipY, dropItemType, itemIndex, false);
            }
            return log;
        }
    }
}
