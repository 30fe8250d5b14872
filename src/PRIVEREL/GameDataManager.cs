/*
 * Holds the single in-memory GameData save record and writes it to two alternating slot files,
 * each paired with a checksum file holding the CRC32 of the saved file. The constructor reads the
 * last-used slot number from PlayerPrefs and loads it. Loading tries that slot first, falls back
 * to the other slot, and builds starting data when neither passes its checksum. After a load or a
 * save, the item list is split into four guid-keyed dictionaries, and battleSlots is rebuilt by
 * looking up each slot's guid in the dictionary for its stored type. The Add*Data methods register
 * each new item both in GameData and in the matching dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
    // ゲーム内で使うデータ属性を設定するサンプルスクリプトです
    // セーブデータのパラメータを変更したい場合はこちらのスクリプトを編集して下さい。
    // オーバーライドしたい場合はこのソースコードを拡張ください。

    public class GameDataManager : Singleton<GameDataManager>
    {
        /// <summary>
        /// Sentinel guid for an unoccupied slot; IsEmpty compares against it, and the literal
        /// "empty" written by SetSlotEmpty, SetupBattleSlots and IncreaceWeaponSlot matches it.
        /// </summary>
        public static readonly string GuidEmpty = "empty";

        
        /// <summary>
        /// Set at the end of LoadGameData so later calls return early unless forceInitialize is
        /// true.
        /// </summary>
        bool isLoadGameData = false;

        GameData gameData = new GameData();

        public GameData GameData
        {
            get { return gameData; }
        }

        /// <summary>
        /// Item is a value type (it is used as Item? below), so battleSlots and the four
        /// dictionaries hold copies of entries from gameData.items. They are refreshed only by
        /// SeparateItemData and SetupBattleSlots, or by the Add*Data methods.
        /// </summary>
        Item[] battleSlots;
        public Item[] BattleSlots { get { return battleSlots; } }
        
        // 戦闘用のアイテムマップ
        Dictionary<string,Item> weapons = new Dictionary<string, Item>();
        Dictionary<string,Item> armors = new Dictionary<string, Item>();
        Dictionary<string,Item> accessories = new Dictionary<string, Item>();
        /// <summary>
        /// All four maps are keyed by item guid. Dictionary.Add throws on a duplicate key, so
        /// gameData.items must not contain two items with the same guid when they are filled.
        /// </summary>
        Dictionary<string,Item> consumeItems = new Dictionary<string, Item>();


        /// <summary>
        /// Slot the next save writes to and the one LoadGameData tries first; ChangeSaveSlotNo
        /// keeps it at 1 or 2.
        /// </summary>
        int saveSlotNo = 1;



        public GameDataManager()
        {
            // Restores the slot number stored by SaveGameData, defaulting to 1 on first run.
            saveSlotNo = PlayerPrefsUtility.GetInt("save_slot_no", 1);
            LoadGameData();
        }

        /// <summary>
        /// DEBUG : データを削除します。
        /// </summary>
        public void DeleteGameData()
        {
            // Removes only the save files; the chk files and the save_slot_no preference are left
            // in place.
            LocalFileSystem.Delete("game01.dat");
            LocalFileSystem.Delete("game02.dat");
        }

        public void SaveGameData()
        {
            // Write the slot, store its number, then flip. Example: with saveSlotNo 1, this writes
            // game01/chk01, stores 1 and switches to 2, so the next save writes game02. The stored
            // number points at the newest save, so the next launch reads it first and falls back
            // to the older one.
            SaveGameDataNo(saveSlotNo);

            // save slot  
            PlayerPrefsUtility.SetInt("save_slot_no", saveSlotNo);
            PlayerPrefsUtility.Save();
            saveSlotNo = ChangeSaveSlotNo();            




            // Rebuilds the typed maps and battleSlots from gameData so their copies match the
            // items and slot arrays just saved.
            SeparateItemData();
            SetupBattleSlots();
        }

        public void SaveGameDataNo(int index)
        {
            Debug.Log("<color=#ff80ff>SaveGameData Slot : " + index + "</color>");            

            // "{0:00}" pads to two digits: index 1 gives game01.dat and chk01.dat.
            string saveFileName = string.Format("game{0:00}.dat", index);
            string chkFileName = string.Format("chk{0:00}.dat", index);
            string json = JsonConvert.SerializeObject(gameData, Formatting.Indented);
            LocalFileSystem.SaveToPersistentDataPath(saveFileName, json, true);

            // The CRC is taken from the file as written rather than from the json string, so
            // LoadGameDataNo compares against the same stored bytes it checks.
            uint crc = LocalFileSystem.GetCRC32FromPersistentDataPath(saveFileName);
            // Stored as decimal text; LoadGameDataNo compares it with crc.ToString().
            LocalFileSystem.SaveToPersistentDataPath(chkFileName, crc.ToString(), false);           
        }

        public int ChangeSaveSlotNo()
        {
            // Any value other than 1 becomes 1, so an out-of-range stored slot number is
            // normalised on the first flip.
            saveSlotNo = (saveSlotNo == 1 ? 2 : 1);
            return saveSlotNo;
        }

        public void LoadGameData(bool forceInitialize = false)
        {
            string json = string.Empty;

            // forceInitialize true rereads disk and replaces gameData even after a successful
            // load.
            if (isLoadGameData && forceInitialize == false)
            {
                Debug.Log("GameDataManager:ロード済");
                return;
            }

            Debug.Log(string.Format("GameDataManager:セーブ{0:00}の読み込み", saveSlotNo));
            json = LoadGameDataNo(saveSlotNo);
            if (string.IsNullOrEmpty(json))
            {                
                Debug.LogWarning(string.Format("GameDataManager:セーブ{0:00}の読み込みに失敗した", saveSlotNo));
                            
                // Switching here leaves saveSlotNo on the slot that is tried second. If that slot
                // loads, the next SaveGameData writes to that same slot.
                saveSlotNo = ChangeSaveSlotNo();
                json = LoadGameDataNo(saveSlotNo);                
            }



            // 読み込み失敗
            if (string.IsNullOrEmpty(json))
            {                
                Debug.LogWarning("GameDataManager:セーブ01、セーブ02共に見つからないので初期データを適用します。");
                // Nothing is written to disk here. CreateInitializeData fills the weapons map and
                // battleSlots itself rather than through SeparateItemData and SetupBattleSlots.
                CreateInitializeData();
            }
            else
            {
                Debug.Log("GameDataManager:セーブデータが見つかりました。見つかったセーブデータでゲームを開始します。");
                // Replaces gameData wholesale; the dictionaries still hold the previous object's
                // items until SeparateItemData clears and refills them.
                gameData = JsonConvert.DeserializeObject<GameData>(json);
                SeparateItemData();
                SetupBattleSlots();                
            }

            isLoadGameData = true;
        }

        public string LoadGameDataNo(int index)
        {
            string json = string.Empty;

            Debug.Log("GamedataManager.LoadGameDataNo:" + index);
            string saveFileName = string.Format("game{0:00}.dat", index);
            string chkFileName = string.Format("chk{0:00}.dat", index);            

            // The save is read only when the checksum file has text equal to the save's CRC. A
            // missing or empty chk file, or a mismatch, returns an empty string, which
            // LoadGameData treats as a failed slot.
            uint crc = LocalFileSystem.GetCRC32FromPersistentDataPath(saveFileName);
            string chk = LocalFileSystem.LoadFromPersistentDataPath(chkFileName, false);

            Debug.Log(string.Format("CRC CHECK... {0} : {1}", crc, chk));

            if (!string.IsNullOrEmpty(chk) && crc.ToString() == chk)
            {
                json = LocalFileSystem.LoadFromPersistentDataPath(saveFileName, true);
                Debug.Log("LoadGameData text : " + json);
            }
            else
            {
                Debug.Log("CRC不一致もしくは空データ");
            }
            
            return json;
        }

        public void CreateInitializeData()   // 初期データ作成
        {
            // Starts from a new GameData; the lists and slot arrays used below are expected to
            // exist on a freshly constructed instance.
            gameData = new GameData();

            // Languages not listed leave language at the GameData default, unlike
            // GetDeviceLanguage, which falls back to en.
            switch (UnityEngine.Application.systemLanguage)
            {
                case UnityEngine.SystemLanguage.Japanese:
                    gameData.language = (int)Language.jp;
                    break;

                case UnityEngine.SystemLanguage.English:
                    gameData.language = (int)Language.en;
                    break;

                case UnityEngine.SystemLanguage.Chinese:
                case UnityEngine.SystemLanguage.ChineseTraditional:
                    gameData.language = (int)Language.ch_han;
                    break;

                case UnityEngine.SystemLanguage.ChineseSimplified:
                    gameData.language = (int)Language.ch_kan;
                    break;

                case UnityEngine.SystemLanguage.Korean:
                    gameData.language = (int)Language.kr;
                    break;

                default:
                    break;
            }

            gameData.name = "Player";
            gameData.money = 500;
            // Timestamps are stored as DateTime.Now.ToString() text, which GameDataPlayer reads
            // back with DateTime.Parse. A recovery time of now means action points start full.
            gameData.recoveryActionPointTime = System.DateTime.Now.ToString();
            gameData.canWatchActionPointMovieRewardTime = System.DateTime.Now.ToString();
            gameData.recoveryAdvertiseTime = System.DateTime.Now.ToString();
            gameData.localNotificationId = 0;

            gameData.level = 1;
            gameData.experience = 0;
            // Three battle slots open, one for each starter weapon below.
            gameData.slotNum = 3;

            
            // 初期職業はいつもの。
            gameData.currentJob = Job.Adventurer;
            JobStatus job = new JobStatus
            {
                jobId = Job.Adventurer,
                opened = true
            };
            gameData.jobs.Add(job);

            // 初期スロットセット
            gameData.items.Clear();
            List<Item> battleSlotData = new List<Item>();
            // Each call adds the item to gameData and to the weapons map: ids 1, 24 and 47 at
            // level 1.
            Item sword = AddWeaponData(1, 1);
            Item axe = AddWeaponData(24, 1);
            Item staff = AddWeaponData(47, 1);

            battleSlotData.Add(sword);
            battleSlotData.Add(axe);
            battleSlotData.Add(staff);

            // Assigning the list of the three returned items makes gameData.items exactly these
            // three entries.
            gameData.items = battleSlotData;

            battleSlots = battleSlotData.ToArray();

            // ゲームに現在セットされているのは剣と斧と杖。
            for (int i = 0; i < battleSlotData.Count; i++)
            {
                Item item = battleSlotData[i];
                // SetSlot takes 1-based indices: list entry 0 goes to slot 1.
                SetSlot(i + 1, item.guid, item.itemType);
            }

            gameData.accessories.Clear();
            // Slots 1 and 2 open, 3 and 4 locked; IncreaceAccssorySlot opens locked ones in list
            // order.
            gameData.accessories.Add(new AccessoryStatus(1, true, string.Empty));
            gameData.accessories.Add(new AccessoryStatus(2, true, string.Empty));
            gameData.accessories.Add(new AccessoryStatus(3, false, string.Empty));
            gameData.accessories.Add(new AccessoryStatus(4, false, string.Empty));

            // 初期クエストセット
            QuestProgress defaultQuestProgress = new QuestProgress();
            defaultQuestProgress.areaId = 1;
            defaultQuestProgress.dungeonId = 1;
            // Only area 1, dungeon 1 on Normal starts as New; other dungeons get entries later
            // through GameDataQuest.
            defaultQuestProgress.SetStatus(Difficulty.Normal, QuestStatus.New);
            gameData.questProgresses.Add(defaultQuestProgress);
        }

        
        //// 言語の取得
        public int GetLanguage()
        {
            return gameData.language;
        }

        public int GetDeviceLanguage()
        {
            int ret = 0;
            // Chinese and ChineseTraditional both map to ch_han; any unlisted language gives en.
            switch (UnityEngine.Application.systemLanguage)
            {
                case UnityEngine.SystemLanguage.Japanese:
                    ret = (int)Language.jp;
                    break;

                case UnityEngine.SystemLanguage.English:
                    ret = (int)Language.en;
                    break;

                case UnityEngine.SystemLanguage.Chinese:
                    ret = (int)Language.ch_han;
                    break;

                case UnityEngine.SystemLanguage.ChineseTraditional:
                    ret = (int)Language.ch_han;
                    break;

                case UnityEngine.SystemLanguage.ChineseSimplified:
                    ret = (int)Language.ch_kan;
                    break;

                case UnityEngine.SystemLanguage.Korean:
                    ret = (int)Language.kr;
                    break;

                default:
                    ret = (int)Language.en;
                    break;
            }
            Debug.Log("<color=#ff80ff>GetDeviceLanguage -> " + UnityEngine.Application.systemLanguage + "</color>");
            return ret;
        }

        public void SetLanguage(Language lang)
        {
            gameData.language = (int)lang;
        }
        
        public bool ExistQuestProgress(int areaId, int dungeonId)
        {
            int count = gameData.questProgresses.Count(_ =>
            {
                return _.areaId == areaId && _.dungeonId == dungeonId;
            });
            return 0 < count;
        }
        
        public void IncreaseExperience(int value)
        {
            // Not clamped, unlike GameDataPlayer.IncreaceExperience.
            gameData.experience += value;
        }

        public bool ExistItem(string guid)
        {            
            return gameData.items.Any(_ => { return _.guid == guid; });
        }

        public Item GetItem(string guid)
        {
            // On no match List.Find returns default(Item), an Item with default fields rather than
            // null.
            return gameData.items.Find(_ => { return _.guid == guid; });
        }
        
        public void SetItemParamater(string guid, int param)
        {
            // Wraps the single value in a one-element list for ChangeItemParamater.
            List<int> paramList = new List<int>();
            paramList.Add(param);

            gameData.ChangeItemParamater(guid, paramList);
        }
        public void SetItemParamater(string guid, List<int> param)
        {
            gameData.ChangeItemParamater(guid, param);
        }

        public bool DeleteItem(string guid)
        {
            // Removes the item from gameData only; the typed maps and battleSlots keep their
            // copies until SeparateItemData and SetupBattleSlots next run.
            bool res = gameData.DeleteItemData(guid);            
            return res;
        }

        //// ゲーム通貨
        public void IncreaceMoney(int value)
        {
            Debug.Log(string.Format("IncreaceMoney[{0}]", value));
            ChangeMoneyCount(value);
            
            // Only gains are reported to the achievement tracker; DecreaseMoney does not call it.
            GameDataAchivement._achivementGoldAdd(value);
        }
        public void DecreaseMoney(int value)
        {
            Debug.Log(string.Format("DecreaseMoney[{0}]", value));
            ChangeMoneyCount(-value);
        }

        void ChangeMoneyCount(int value)
        {
            // Keeps money within 0..Constants.numMAX: with 100 money and value -300, the result is
            // 0.
            gameData.money = UnityEngine.Mathf.Clamp(gameData.money + value, 0, Constants.numMAX);
        }

        // メダル
        // 課金通貨を増減させます
        public void IncreaceMedal(int value)
        {
            Debug.Log(string.Format("IncreaceMedal[{0}]", value));
            ChangeMedalCount(value);
        }
        public void DecreaseMedal(int value)
        {
            ChangeMedalCount(-value);
        }
        void ChangeMedalCount(int value)
        {
            // Same bounds as money; DecreaseMedal does not log.
            gameData.medal = UnityEngine.Mathf.Clamp(gameData.medal + value, 0, Constants.numMAX);
        }

        public void SetArmor(string guid)
        {
            // One armor at a time; GetArmorSlotIndex returns 0 when its guid equals this.
            gameData.armorGuid = guid;
        }


        public void SetSlot(int index, string guid, int itemType)
        {
            // 5個以上あり得ないから。
            int i = UnityEngine.Mathf.Clamp(index - 1 , 0, 4);
            
            // index is 1-based and clamped to array positions 0..4. Index 0 writes position 0 and
            // index 6 writes position 4, so out-of-range indices overwrite an end slot instead of
            // failing.
            gameData.slotsGuid[i] = guid;
            gameData.slotsItemType[i] = itemType;
        }

        public void SetSlotEmpty(int index)
        {
            // 5個以上あり得ないから。
            int i = UnityEngine.Mathf.Clamp(index - 1 , 0, 4);

            gameData.slotsGuid[i] = "empty";
            // -1 marks no item type and is paired with the "empty" guid.
            gameData.slotsItemType[i] = -1;
        }


        /// <summary>
        /// save データから取り出す。
        /// </summary>
        void SeparateItemData()
        {            
            // Clearing first lets repeated calls refill the maps without duplicate-key errors.
            // Items whose type is none of the four cases are skipped.
            weapons.Clear();
            armors.Clear();
            accessories.Clear();
            consumeItems.Clear();
            int itemCount = gameData.items.Count;
            for (int i = 0; i < itemCount; i++)
            {
                Item item = gameData.items[i];
                ItemType itemType = (ItemType)item.itemType;
                switch (itemType)
                {
                    case ItemType.Weapon: weapons.Add(item.guid, item); break;
                    case ItemType.Armor: armors.Add(item.guid, item); break;
                    case ItemType.Accessory: accessories.Add(item.guid, item); break;
                    case ItemType.Consume: consumeItems.Add(item.guid, item); break;
                }
            }
        }

        void SetupBattleSlots()
        {
            // Length follows slotNum. The loop stops early if the slot arrays are shorter, leaving
            // the remaining entries as default Items.
            battleSlots = new Item[gameData.slotNum];
            for (int i = 0; i < gameData.slotNum; i++)
            {
                if (gameData.slotsGuid.Length <= i || gameData.slotsItemType.Length <= i)
                {
                    break;
                }

                ItemType itemType = (ItemType)gameData.slotsItemType[i];
                
                Item? slotItem = null;
                var guid = gameData.slotsGuid[i];
                // Empty slots get a placeholder with guid "empty" and itemType -1, which IsEmpty
                // recognises.
                if (guid == "empty")
                {
                    battleSlots[i] = new Item();
                    battleSlots[i].guid = "empty";
                    battleSlots[i].itemType = -1;
                    continue;
                }

                switch (itemType)
                {
                    case ItemType.Weapon: slotItem = weapons.ContainsKey(guid) ? weapons[guid] : (Item?)null;break;
                    case ItemType.Armor: slotItem = armors.ContainsKey(guid) ? armors[guid] : (Item?)null;break;
                    case ItemType.Accessory: slotItem = accessories.ContainsKey(guid) ? accessories[guid] : (Item?)null;break;
                    case ItemType.Consume: slotItem = consumeItems.ContainsKey(guid) ? consumeItems[guid] : (Item?)null;break;
                }

                // A guid missing from the map for its stored type, or an unknown type, yields a
                // default Item. Its guid is not "empty", so IsEmpty reports it as occupied.
                battleSlots[i] = slotItem != null ? (Item)slotItem : new Item();
            }
        }
        
        public int GetJobLevel(Job jobId)
        {
            JobStatus job = gameData.jobs.Find(_ => {return _.jobId == jobId;});
            // Returns the job's jobExperience value as is.
            return job.jobExperience;
        }
        
        public Item AddWeaponData(int id, int level)
        {
            List<int> paramList = new List<int>();
            paramList.Add(level);

            return AddWeaponData(id, paramList);
        }

        public Item AddWeaponData(int id, List<int> param)
        {
            // Dictionary.Add throws if the new item's guid is already in the weapons map; the
            // armor, accessory and consume variants behave the same way.
            Item item = gameData.AddItemData(ItemType.Weapon, id, param);

            weapons.Add(item.guid, item);
            return item;
        }

        public Item AddArmorData(int id, int level)
        {
            List<int> paramList = new List<int>();
            paramList.Add(level);
            return AddArmorData(id, paramList);
        }

        public Item AddArmorData(int id, List<int> param)
        {
            Item item = gameData.AddItemData(ItemType.Armor, id, param);

            armors.Add(item.guid, item);
            return item;
        }

        public Item AddAccessoryData(int id, int param)
        {
            List<int> paramList = new List<int>();
            paramList.Add(param);

            return AddAccessoryData(id, paramList);
        }

        public Item AddAccessoryData(int id, List<int> param)
        {
            Item item = gameData.AddItemData(ItemType.Accessory, id, param);

            accessories.Add(item.guid, item);
            return item;
        }



        public Item AddComsumeItemData(int id, int param)
        {
            List<int> paramList = new List<int>();
            paramList.Add(param);

            return AddComsumeItemData(id, paramList);
        }
        public Item AddComsumeItemData(int id, List<int> param)
        {
            Item item = gameData.AddItemData(ItemType.Consume, id, param);

            consumeItems.Add(item.guid, item);
            return item;
        }


        
        public PetStatus GetPet(PetId petId)
        {
            // Get-or-create: looking up an unknown pet adds a locked entry to the save data.
            var pet = gameData.pets.Find(_ => { return _.petId == petId;});
            if (pet == null)
            {
                pet = new PetStatus();
                pet.petId = petId;
                gameData.pets.Add(pet);
            }
            
            return pet;
        }

        public PetStatus AddPet(PetId petId)
        {
            var pet = GetPet(petId);
            // Going through GetPet means repeated calls unlock the same entry instead of adding
            // duplicates.
            pet.unlocked = true;
            return pet;
        }

        public bool IsEmpty(Item item)
        {
            return item.guid == GuidEmpty;
        }

        public AccessoryStatus GetAccessoryStatus(int index)
        {
            // Null when no accessory slot has this index.
            var acc = gameData.accessories.Find(_ => { return _.index == index;});
            if (acc == null)
            {
                return null;
            }
            return acc;
        }

        public bool IsOpenedAccessorySlot(int index)
        {
            var acc = gameData.accessories.Find(_ => { return _.index == index;});
            if (acc == null)
            {
                return false;
            }

            if (acc.opened)
            {
                return true;
            }
            return false;
        }

        public void SetAccessorySlotGuid(int index, string guid)
        {
            var acc = GetAccessoryStatus(index);
            // Throws NullReferenceException when no accessory slot has this index.
            acc.guid = guid;
        }

        public JobStatus GetJobStatus(Job jobId)
        {
            var jobStatus = gameData.jobs.Find(_ => { return _.jobId == jobId;});
            return jobStatus;
        }



        public void IncreaceWeaponSlot()
        {
            // Opens the next weapon slot by writing the empty placeholder at the new last
            // position: with slotNum 3, it becomes 4 and position 3 is set. battleSlots keeps its
            // old length until SetupBattleSlots next runs.
            gameData.slotNum ++;
            gameData.slotsGuid[gameData.slotNum - 1] = "empty";
            gameData.slotsItemType[gameData.slotNum - 1] = -1;
            Debug.Log("slotNum : " + gameData.slotNum);
        }

        public void IncreaceAccssorySlot()
        {
            // Opens only the first locked slot in list order per call, and does nothing when all
            // are open.
            for (int i = 0; i < gameData.accessories.Count; i++)
            {
                if (gameData.accessories[i].opened == false)
                {
                    gameData.accessories[i].opened = true;
                    break;
                }
            }
        }

        public int GetWeaponSlotIndex(string guid)
        {

            // Searches only the unlocked slots and returns a 0-based position, while SetSlot takes
            // 1-based indices.
            for (int i = 0; i < this.GameData.slotNum; i++)
            {
                if (gameData.slotsGuid[i] == guid)
                {
                    return i;
                }
            }

            return -1;
        }

        public int GetArmorSlotIndex(string guid)
        {
            return gameData.armorGuid == guid ? 0 : -1;
        }
    }
}
