/*
 * Holds the player's whole save state as public fields and turns it into JSON bytes with
 * Newtonsoft.Json. It also manages the item list. Each added item gets a fresh GUID and also sets
 * the weapon or armor flags in AchivementProgresses. Items are then found, changed or deleted by
 * that GUID. Shop medal counters are kept per shop in shopMedalChange and are created on first
 * lookup. GameDataAccessor, GameDataAchivement and GameDataArena reach this object through the
 * GameDataManager singleton and change it in place.
 */
using UnityEngine;
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using PRIVEREL.ShopVillage;

/// <summary>
/// ゲーム内データクラス。
/// ゲーム内データはこのクラスにセットし、デバイスからの保存/ロードを行う。
/// </summary>

namespace PRIVEREL
{
    public class GameData
    {
        public string name              = "Player";
        public int localNotificationId;
        public int language;
        public int money                = 0;   //お金
        public int medal                = 0;   //メダル
        public int experience           = 0;
        public int level                = 0;
        public string recoveryActionPointTime = "2000/01/01";  //帰宅時間
        public string canWatchActionPointMovieRewardTime = "2000/01/01";        //動画を見て報酬がプレゼントされる時間
        public string recoveryAdvertiseTime   = "2000/01/01";
        public int slotNum              = 3;
        public List<Item> items         = new List<Item>();
        public string armorGuid         = string.Empty;
        /// <summary>
        /// There are five entries while slotNum starts at 3, and every entry starts null, not
        /// empty.
        /// </summary>
        public string[] slotsGuid        = new string[5];
        public int[] slotsItemType      = new int[5];
        public bool tutorialFinished;
        public bool showEnding;
        public bool showReviewDialog;

        public bool showCharacterDialog = false;

        /// <summary>
        /// The 4 is only the initial capacity; the list itself starts empty.
        /// </summary>
        public List<AccessoryStatus> accessories = new List<AccessoryStatus>(4);
        public List<JobStatus> jobs         = new List<JobStatus>();
        public Job currentJob;    //現在選択しているJOB
        public List<PetStatus> pets         = new List<PetStatus>();
        public List<QuestProgress> questProgresses = new List<QuestProgress>();
        /*闘技場*/    
        public List<ArenaProgress> arenaProgresses = new List<ArenaProgress>();
        public AchivementProgress AchivementProgresses = new AchivementProgress();

        //ショップ関連情報
        public ShopTutrial shopTutrial = new ShopTutrial();
        public List<ShopMedalChange> shopMedalChange = new List<ShopMedalChange>();

        //初回チュートリアルのフラグです
        public bool TutrialArena = false;

        #region 設定
        public bool APLocalPushFlag = true;
        public float BGMvolume = 1f;
        public float SEvolume = 1f;


        #endregion

        /// <summary>
        /// ゲームデータをバイト列に変換
        /// </summary>
        public byte[] ToBytes()
        {
            // Every public field is written, including the nested lists and the achievement
            // arrays.
            string json = JsonConvert.SerializeObject(this, Formatting.Indented);
            // Encoding.Default is the platform's default encoding, so loading must decode with the
            // same encoding for text such as the player name to come back unchanged.
            byte[] bytes = Encoding.Default.GetBytes(json);
            return bytes;
        }

        /// <summary>
        /// アイテムを強制的に追加する
        /// </summary>
        public Item AddItemData(ItemType type, int id, int param)
        {
            // The single value goes into a one-element list, so it lands in paramaters[0], the
            // slot that GetParameter(1) reads.
            return AddItemData(type, id, new List<int> { param });
        }

        /// <summary>
        /// アイテムを追加する
        /// </summary>
        public Item AddItemData(ItemType type, int id, List<int> param)
        {
            // Each call gets a new GUID, so adding the same id twice gives two separate entries.
            string guid = Guid.NewGuid().ToString();

            // The list is copied, so later edits to the caller's list do not reach the stored
            // item.
            var item = new Item
            {
                guid       = guid,
                itemType     = (int)type,
                id         = id,
                getTime    = DateTime.Now,
                paramaters = new List<int>(param)
            };

            items.Add(item);

            //実績用のアイテムだったら
            switch (item.itemType)
            {
                case (int)ItemType.Weapon:
                    WeaponData weapon = MasterDataWeapon.Instance.GetWeaponData(item.id);
                    // The row is weapon.type and the column is weapon.index minus 23 times the
                    // type; type 1 with index 25 gives [1, 2]. The type must be 0 to 2 and the
                    // column 0 to 29, or this throws after the item has already been added.
                    AchivementProgresses.AchivementWeaponGet[weapon.type, weapon.index - weapon.type * 23] = true;
                    break;
                case (int)ItemType.Armor:
                    ArmorData armor = MasterDataArmor.Instance.GetArmorData(item.id);
                    // armorId must be 0 to 29.
                    AchivementProgresses.AchivementArmorGet[armor.armorId] = true;
                    break;
            }


            return item;
        }

        /// <summary>
        /// guid指定でアイテムデータを削除
        /// </summary>
        public bool DeleteItemData(string guid)
        {
            // Only the first entry with this guid is removed; a miss logs a warning and returns
            // false without touching the list.
            bool exist = items.Any(x => x.guid == guid);

            if (exist)
            {
                var item = items.Find(x => x.guid == guid);
                items.Remove(item);
                return true;
            }

            Debug.LogWarning("アイテムの削除を試みましたがアイテムが見つかりませんでした -> " + guid);

            return false;
        }

        /// <summary>
        /// アイテムのパラメータを変更する
        /// </summary>
        public void ChangeItemParamater(string guid, List<int> param)
        {
            bool exist = items.Any(x => x.guid == guid);
            
            if (exist)
            {
                //アイテム変更
                int index = items.FindIndex(x => x.guid == guid);
                var item = items[index];
                item.paramaters = param;
                // Item is a struct, so item is a copy, and writing it back is what keeps the
                // change. The caller's list is stored as is, not copied, so later edits to it show
                // in the item.
                items[index] = item;
            }else{
                // An unknown guid is ignored without a log, unlike in DeleteItemData.
                return ;
            }
        }

        //今日のショップメダル追加量を確認
        public int GetMedalChangeLimit(int ShopId)
        {
            ShopMedalChange ShopMedalCount = shopMedalChange.Find(x => x.ShopId == ShopId);
			// A shop seen for the first time gets a zero counter added to the saved list, so even
			// this read changes the data.
			if (ShopMedalCount == null) {
				ShopMedalCount = new ShopMedalChange ();
				ShopMedalCount.ShopId = ShopId;
				ShopMedalCount.TurnoverRate = 0;
				shopMedalChange.Add (ShopMedalCount);
			}
            return ShopMedalCount.TurnoverRate;
        }

        public void AddMedalChange(int ShopId)
        {
            // Expects the shop's entry to exist already, as GetMedalChangeLimit creates it; if
            // Find returns null, the increment throws NullReferenceException.
            ShopMedalChange ShopMedalCount = shopMedalChange.Find(x => x.ShopId == ShopId);
                ShopMedalCount.TurnoverRate++;

        }
    }
}
