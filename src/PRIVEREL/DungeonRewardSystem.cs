/*
 * Applies the rewards of a cleared dungeon to saved game data. CreateRewardItems gathers picked-up
 * chest drops and drops from encountered battles out of DungeonLog. Apply credits coins, medals
 * and job experience, adds each reward item to storage, records rare chest drops and saves once; a
 * static flag guards it, and Reset clears that flag before the next run. Further helpers add the
 * ad-viewing coin bonus, draw its multiplier and decide whether to ask for a review.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

namespace PRIVEREL
{
    /// <summary>
    /// ダンジョンクリアで得た報酬アイテム
    /// </summary>
    public class DungeonRewardItem
    {
        public int dropItemValue;
        public DungeonItemDropLog dungeonItemDropLog;
        public DungeonDropItemType dropItemType = DungeonDropItemType.None;
    }

    /// <summary>
    /// ダンジョンクリア後の報酬処理を管理する
    /// </summary>
    public class DungeonRewardSystem
    {
        /// <summary>
        /// Static, so it outlives scenes; it blocks a second Apply until Reset is called.
        /// </summary>
        private static bool _applied = false;
        public static bool applied { get { return _applied; } }

        /// <summary>
        /// ステータス状態をリセット. ダンジョン入場前に呼んでおく.
        /// </summary>
        public static void Reset()
        {
            _applied = false;
        }

        /// <summary>
        /// ダンジョン処理の実行. DungeonResultシーン中で適用が始まる
        /// </summary>
        public static void Apply()
        {
            // Returns early on repeated calls so coins, items and experience are not granted twice
            // for one run.
            if (_applied) return;

            // お金とメダル
            int coinCountTo = DungeonLog.Instance.GetRewardCoinCount();
            int medalCountTo = DungeonLog.Instance.GetRewardMedalCount();

            GameDataManager.Instance.IncreaceMoney(coinCountTo);
            GameDataManager.Instance.IncreaceMedal(medalCountTo);

            // 冒険家経験値
            int jobExperienceGet = DungeonLog.Instance.GetJobExperienceCount();
            GameDataJob.IncreaseJobExperience(jobExperienceGet);

            // 倉庫にアイテム追加
            var tasks = CreateRewardItems();
            foreach (var task in tasks)
            {
                Debug.Log(string.Format("<color=#7cfc00>Add Dungeon Drop Item [{0}, {1}]</color>", task.dropItemType, task.dropItemValue));
                // Types without a case here, such as Coin and Medal, add nothing in this loop;
                // coins and medals are credited from the log totals above.
                switch (task.dropItemType)
                {
                    case DungeonDropItemType.Weapon: GameDataEquipment.AddWeapon(task.dropItemValue, 1); break;
                    case DungeonDropItemType.Armor: GameDataEquipment.AddArmor(task.dropItemValue, 1); break;
                    case DungeonDropItemType.Accessory: GameDataAccessor.AddItem(ItemType.Accessory, task.dropItemValue); break;
                    case DungeonDropItemType.Consume:
                        // Unity's integer Random.Range excludes the maximum, so each consumable
                        // reward grants 1 to 8 items, drawn when Apply runs.
                        int amount = Random.Range(1, 9);
                        GameDataAccessor.AddItem(ItemType.Consume, task.dropItemValue, amount);
                        break;
                }
                // Only chest rewards carry a drop log; battle rewards hold null here, so only rare
                // chest drops are recorded with their chip position.
                if (task.dungeonItemDropLog != null)
                {
                    var log = task.dungeonItemDropLog;
                    if (log.rareDropItem)
                    {
                        GameDataQuest.SetQuestDropLog(
                            log.dungeonDropData.areaId,
                            log.dungeonDropData.dungeonId,
                            (Difficulty)log.dungeonDropData.difficulty,
                            log.chipX, log.chipY,
                            log.dropItemType, log.dropItemIndex, true);
                    }
                }
            }

            // The flag is set only after the save, at the end of a full pass.
            GameDataManager.Instance.SaveGameData();
            _applied = true;
        }


        /// <summary>
        /// ダンジョンクリアで得た報酬の一覧を作る
        /// （宝箱、ドロップ）
        /// </summary>
        public static List<DungeonRewardItem> CreateRewardItems()
        {
            List<DungeonRewardItem> rewardItems = new List<DungeonRewardItem>();
            foreach (var dropItem in DungeonLog.Instance.dropItems)
            {
                // Chests left unopened give no reward.
                if (dropItem.isPickup == false)
                {
                    continue;
                }

                var task = new DungeonRewardItem();
                task.dropItemType = dropItem.dropItemType;
                task.dropItemValue = dropItem.dungeonDropData.itemValue;
                task.dungeonItemDropLog = dropItem;
                rewardItems.Add(task);
            }

            // エンカウントしたログをみているので、ドロップアイテムを持ってないエンカウンターログもエンカウントしてる。
            // そのため「エンカウント」済みかつ、ドロップ対象アイテムがあるものをDungeonResultDropItemDataクラスに突っ込んでリストにする。
            foreach (var log in DungeonLog.Instance.battleLogs)
            {
                // Battle logs that were not fought, or whose roll was a miss, give nothing.
                if (log.isEncount != true || log.drop.itemType == DungeonDropItemType.None)
                {
                    continue;
                }
				var task = new DungeonRewardItem();
                task.dropItemType = log.drop.itemType;
                task.dropItemValue = log.drop.itemValue;
                task.dungeonItemDropLog = null;
                rewardItems.Add(task);
            }
            return rewardItems;
        }

        /// <summary>
        /// 視聴報酬倍率の適用
        /// </summary>
        public static int ApplyViewAdvertiseBonus(int rewardUpRate)
        {
            // The multiplier counts the coins already earned, so only rate minus one extra copies
            // are added: rate 3 with 200 coins adds 400. Rates below 1 add nothing, and the extra
            // factor is capped at 999.
            int bonusCoin = Mathf.Clamp(rewardUpRate - 1, 0, 999);

            int baseCoin = DungeonLog.Instance.GetRewardCoinCount();
            int addCoin = baseCoin * bonusCoin;
            GameDataManager.Instance.IncreaceMoney(addCoin);
            GameDataManager.Instance.SaveGameData();
            return addCoin;
        }

        //! ゲーム終了レビューリクエストを表示するか判定する
        public static bool IsShowRequestReview(int clearAreaId, int clearDungeonId)
        {
            // Only one area and dungeon pair qualifies, and only while the review flag is still
            // false.
            if (clearAreaId != 1) return false; // エクレシア
            if (clearDungeonId != 5) return false; // ラスダン

            var gameData = GameDataManager.Instance.GameData;

            // レビューしてよ指定を一回出してたら２度とださない
            if (gameData.showReviewDialog == true) return false;

            return true;
        }

        //! ゲーム終了レビューリクエストを表示したことを設定する
        public static void SetShowRequestReview()
        {
            var gameData = GameDataManager.Instance.GameData;
            // Only sets the flag in memory; nothing here saves it.
            gameData.showReviewDialog = true;
        }

        //! 動画視聴ボーナスの抽選
        public static int LotteryRewardUpRate()
        {
            // The weights total 100, matching the percent shown in the log; the index returned by
            // LotteryUtility.GetRandomIndex selects the multiplier.
            var table = new[]
            {
                new {rate = 10, probability=5},
                new {rate =  7, probability=5},
                new {rate =  5, probability=10},
                new {rate =  4, probability=20},
                new {rate =  3, probability=25},
                new {rate =  2, probability=35}
            };
            var rateValues = table.Select(x => x.probability).ToArray();
            int selectIndex = LotteryUtility.GetRandomIndex(rateValues);
            var selected = table[selectIndex];
            Debug.Log(string.Format("<color=orange>動画視聴による倍率UP：{0} ({1}%)</color>", selected.rate, selected.probability));
            return selected.rate;
        }
    }
}
