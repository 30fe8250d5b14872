/*
 * Serializable quest state, one per area and dungeon, kept in GameData.questProgresses. It holds a
 * status int for each of three difficulties and a log of item drops at map cells. SetStatus stores
 * a QuestStatus as its int. The getters turn those ints back into a status, either per difficulty
 * or combined over all three.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace PRIVEREL
{
    [Serializable]
    /// <summary>
    /// ダンジョンクイックログ
    /// </summary>
    public class QuestDropLog
    {
        public int areaId;

        public int dungeonId;

        public Difficulty difficulty;

        public int itemIndex;

        public int mapchipX;
        public int mapchipY;

        //拾ったアイテムかどうか。
        public bool isPickup;
        /// <summary>
        /// Stays None until Setup sets it.
        /// </summary>
        public DungeonDropItemType dropItemType = DungeonDropItemType.None;

        /// <summary>
        /// Overwrites every field in one call.
        /// </summary>
        public void Setup(int areaId, int dungeonId, Difficulty difficulty, int mapchipX, int mapchipY 
            , DungeonDropItemType dropItemType, int itemIndex, bool isPickup)
        {
            this.areaId = areaId;
            this.dungeonId = dungeonId;
            this.difficulty = difficulty;
            this.mapchipX = mapchipX;
            this.mapchipY = mapchipY;
            this.dropItemType = dropItemType;
            this.itemIndex = itemIndex;
            this.isPickup = isPickup;
        }
    }

    [Serializable]
    /// <summary>
    /// 各ダンジョンの進行状況のパーシステント用クラス
    /// </summary>
    public class QuestProgress
    {
        public int areaId;

        public int dungeonId;

        public int difficulty01;
        public int difficulty02;
        public int difficulty03;

        public List<QuestDropLog> dropLogs = new List<QuestDropLog>();

        public void SetStatus(Difficulty difficulty, QuestStatus status)
        {
            switch (difficulty)
            {
                // Difficulties other than these three fall through and change nothing.
                case Difficulty.Normal    : difficulty01 = (int)status; break;
                case Difficulty.Hard      : difficulty02 = (int)status; break;
                case Difficulty.VeryHard  : difficulty03 = (int)status; break;
            }
        }

        /// <summary>
        /// どの難易度プレイしてるかを問わず、ステータスを返す
        /// </summary>
        public QuestStatus GetStatusAll()
        {
            var list = new List<int> { difficulty01, difficulty02, difficulty03 };

            // Order matters here. All three at 0 gives Hide; otherwise any 1 wins, so (3, 1, 0)
            // gives New. Only three 3s give Cleared, so (3, 3, 0) gives Played.
            if (list.Count(x => x == 0) == list.Count) 
                return QuestStatus.Hide;
            
            if (0 < list.Count(x => x == 1))
                return QuestStatus.New;

            if (list.Count(x => x == 3) == list.Count)
                return QuestStatus.Cleared;
            
            return QuestStatus.Played;
        }

        public QuestStatus GetStatusNormal()
        {
            switch (difficulty01)
            {
                // Raw values 0, 1 and 3 get their own status; 2 and anything else count as Played.
                case 0: return QuestStatus.Hide;
                case 1: return QuestStatus.New;
                case 3: return QuestStatus.Cleared;
                default: return QuestStatus.Played;
            }
        }

        public QuestStatus GetStatusDifficulty(Difficulty difficulty)
        {
            switch (difficulty)
            {
                // The raw int is cast unchanged, so any stored value can come back; a difficulty
                // not listed gives New.
                case Difficulty.Normal: return (QuestStatus)difficulty01;
                case Difficulty.Hard: return (QuestStatus)difficulty02;
                case Difficulty.VeryHard: return (QuestStatus)difficulty03;
                default: return QuestStatus.New;
            }
        }
    }
}
