using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// エリアマスターデータ。
    /// </summary>
    public class DungeonAreaData
    {
        /// <summary>
        /// エリアID。
        /// </summary>
        public int areaId;

        /// <summary>
        /// ダンジョンID。
        /// </summary>
        public int dungeonId;

        /// <summary>
        /// エリア名テキストインデックス。
        /// </summary>
        public int nameTextIndex;
    }

    /// <summary>
    /// ダンジョンマスターデータ。
    /// </summary>
    public class DungeonData
    {
        /// <summary>
        /// 名前テキストインデックス。
        /// </summary>
        public int nameTextIndex;

        /// <summary>
        /// エリアID。
        /// </summary>
        public int areaId;

        /// <summary>
        /// ダンジョンID。
        /// </summary>
        public int dungeonId;

        /// <summary>
        /// キーエリアID。
        /// </summary>
        public int keyAreaId;

        /// <summary>
        /// キーダンジョンID。
        /// </summary>
        public int keyDungeonId;

        /// <summary>
        /// フィールドマップId。
        /// </summary>
        public int fieldmapId;

        /// <summary>
        /// フィールドBGM名。
        /// </summary>
        public string fieldBgmName;

        /// <summary>
        /// 戦闘BGM名。
        /// </summary>
        public string battleBgmName;

        /// <summary>
        /// ボスBGM名。
        /// </summary>
        public string bossBgmName;

        /// <summary>
        /// ダンジョン開始イベントID。
        /// </summary>
        public string dungeonStartEventId;

        /// <summary>
        /// ダンジョンクリアイベントID。
        /// </summary>
        public string dungeonEndEventId;

        /// <summary>
        /// ボス開始イベントID。
        /// </summary>
        public string bossStartEventId;

        /// <summary>
        /// ボスクリアイベントID。
        /// </summary>
        public string bossEndEventId;
    }

    /// <summary>
    /// ダンジョン・レベルマスターデータ。
    /// </summary>
    public class DungeonLevelData
    {
        /// <summary>
        /// エリアID。
        /// </summary>
        public int areaId;

        /// <summary>
        /// ダンジョンID。
        /// </summary>
        public int dungeonId;

        /// <summary>
        /// 難易度。
        /// </summary>
        public int difficulty;

        /// <summary>
        /// 消費アクションポイント。
        /// </summary>
        public int actionPoint;
    }

    /// <summary>
    /// ダンジョンのモンスター登場マスターデータ。
    /// </summary>
    public class DungeonMonsterData
    {
        /// <summary>
        /// 落とすゴールド。
        /// </summary>
        public int gold;
        /// <summary>
        /// Five drop slots; slot N uses dropTypeN, dropValueN, dropRateN and dropRareN together.
        /// </summary>
        public int dropValue01;
        public int dropRate01;
        public string dropRare01;
        public int dropValue02;
        public int dropRate02;
        public string dropRare02;
        public int dropValue03;
        public int dropRate03;
        public string dropRare03;
        public int dropValue04;
        public int dropRate04;
        public string dropRare04;
        public int dropValue05;
        public int dropRate05;
        public string dropRare05;
        /// <summary>
        /// Index for GetDungeonMonsterAiData, matched against the typeIndex field.
        /// </summary>
        public int aiType;

        /// <summary>
        /// エリアID。
        /// </summary>
        public int areaId = 1;

        /// <summary>
        /// ダンジョンID。
        /// </summary>
        public int dungeonId = 1;

        /// <summary>
        /// 難易度。
        /// </summary>
        public int difficulty = 1;

        /// <summary>
        /// モンスター出現タイプ。
        /// </summary>
        public string monsterType = "boss";

        /// <summary>
        /// モンスターの出現確率％。
        /// </summary>
        public int encounterRate = 100;

        /// <summary>
        /// モンスターID。
        /// </summary>
        public int monsterId = 1;

        /// <summary>
        /// レベル。
        /// </summary>
        public int level = 1;

        /// <summary>
        /// HP。
        /// </summary>
        public int hitpoint = 100;

        /// <summary>
        /// BP。
        /// </summary>
        public int battlePoint = 100;

        /// <summary>
        /// 力。
        /// </summary>
        public int strength = 100;

        /// <summary>
        /// 守り。
        /// </summary>
        public int defence = 100;

        /// <summary>
        /// 速さ。
        /// </summary>
        public int agility = 100;

        /// <summary>
        /// 属性。
        /// </summary>
        public string tolerance = "無";


        /// <summary>
        /// 武器1のID。
        /// </summary>
        public int weaponId01 = 1;

        /// <summary>
        /// 武器1のレベル。
        /// </summary>
        public int weaponLevel01 = 1;

        /// <summary>
        /// 武器2のID。
        /// </summary>
        public int weaponId02 = 1;

        /// <summary>
        /// 武器2のレベル。
        /// </summary>
        public int weaponLevel02 = 1;

        /// <summary>
        /// 武器3のID。
        /// </summary>
        public int weaponId03 = 1;

        /// <summary>
        /// 武器3のレベル。
        /// </summary>
        public int weaponLevel03 = 1;

        /// <summary>
        /// 武器4のID。
        /// </summary>
        public int weaponId04 = 1;

        /// <summary>
        /// 武器4のレベル。
        /// </summary>
        public int weaponLevel04 = 1;

        /// <summary>
        /// 武器5のID。
        /// </summary>
        public int weaponId05 = 1;

        /// <summary>
        /// 武器5のレベル。
        /// </summary>
        public int weaponLevel05 = 1;

        /// <summary>
        /// 経験値。
        /// </summary>
        public int experience = 10;

        /// <summary>
        /// ドロップアイテムの種類1。
        /// </summary>
        public DungeonDropItemType dropType01 = DungeonDropItemType.None;

        /// <summary>
        /// ドロップアイテムの種類2。
        /// </summary>
        public DungeonDropItemType dropType02 = DungeonDropItemType.None;

        /// <summary>
        /// ドロップアイテムの種類3。
        /// </summary>
        public DungeonDropItemType dropType03 = DungeonDropItemType.None;

        /// <summary>
        /// ドロップアイテムの種類4。
        /// </summary>
        public DungeonDropItemType dropType04 = DungeonDropItemType.None;
        
        /// <summary>
        /// ドロップアイテムの種類5。
        /// </summary>
        public DungeonDropItemType dropType05 = DungeonDropItemType.None;
    }

    /// <summary>
    /// ダンジョン・モンスタードロップアイテムデータ。
    /// </summary>
    public struct DungeonDropData
    {
        /// <summary>
        /// エリアID。
        /// </summary>
        public int areaId;

        /// <summary>
        /// ダンジョンID。
        /// </summary>
        public int dungeonId;

        /// <summary>
        /// 難易度。
        /// </summary>
        public int difficulty;

        /// <summary>
        /// ドロップアイテムの種類。
        /// </summary>
        public DungeonDropItemType itemType;

        /// <summary>
        /// ドロップアイテム値
        /// </summary>
        public int itemValue;

        /// <summary>
        /// ドロップ確立
        /// </summary>
        public int itemDropRate;

        /// <summary>
        /// ドロップアイテムのレアリティランク
        /// </summary>
        public string itemRare;

        /// <summary>
        /// アイテムのドロップが有るかを返す。
        /// </summary>
        /// <returns></returns>
        public bool IsDrop()
        {
            // A slot whose type is None drops nothing; its value, rate and rarity fields are then
            // not relevant.
            return (itemType != DungeonDropItemType.None);
        }

        /// <summary>
        /// コインのドロップが有るかを返す。
        /// </summary>
        /// <returns></returns>
        public bool IsCoinDrop()
        {
            // Only the Coin type counts; every other type, None included, returns false.
            switch(itemType)
            {
                case DungeonDropItemType.Coin:
                    return true;
            }
            return false;
        }

        public bool IsMedalDrop()
        {
            // Only the Medal type counts; every other type returns false.
            switch (itemType)
            {
                case DungeonDropItemType.Medal:
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Rare drop row, found by area, dungeon, difficulty, item type and itemIndex together.
    /// </summary>
    public class DungeonRareDropData
    {
        /// <summary>
        /// エリアID。
        /// </summary>
        public int areaId;

        /// <summary>
        /// ダンジョンID。
        /// </summary>
        public int dungeonId;

        /// <summary>
        /// 難易度。
        /// </summary>
        public int difficulty;

        /// <summary>
        /// アイテムのタイプ
        /// </summary>
        public string itemType;

        /// <summary>
        /// Part of the lookup key in GetDungeonRareDropData, together with itemType.
        /// </summary>
        public int itemIndex;

        /// <summary>
        /// 各アイテムの指数。
        /// </summary>
        public int itemValue;
    }

    /// <summary>
    /// All dungeon tables come from one book; each list is null if its sheet is missing.
    /// </summary>
    public class MasterDataDungeon : CalviVio.Singleton<MasterDataDungeon>
    {
        /// <summary>
        /// Field initialisers are replaced in the constructor, so a missing sheet leaves null, not
        /// an empty list.
        /// </summary>
        private List<DungeonAreaData> areas = new List<DungeonAreaData>();
        private List<DungeonData> dungeons = new List<DungeonData>();
        private List<DungeonLevelData> levels = new List<DungeonLevelData>();
        private List<DungeonMonsterData> monsters = new List<DungeonMonsterData>();
        private List<DungeonDropData> drops = new List<DungeonDropData>();
        private List<DungeonRareDropData> rareDrops = new List<DungeonRareDropData>();

        /// <summary>
        /// Rows are looked up by typeIndex, which DungeonMonsterData.aiType refers to.
        /// </summary>
        private List<DungeonMonsterAiData> monsterAis = new List<DungeonMonsterAiData>();

        /// <summary>
        /// The order of the sheet reads does not matter; each one parses the book again.
        /// </summary>
        public MasterDataDungeon()
        {
            // The resource is copied to persistent storage first, so the read on the next line
            // finds the file.
            LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataDungeon");
            string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataDungeon", true);
            // Each call parses the whole book again, so the book is parsed seven times here.
            areas = ExcelJsonLoader.LoadFromJson<List<DungeonAreaData>>(json, "areas");
            dungeons = ExcelJsonLoader.LoadFromJson<List<DungeonData>>(json, "dungeons");
            levels = ExcelJsonLoader.LoadFromJson<List<DungeonLevelData>>(json, "levels");
            monsters = ExcelJsonLoader.LoadFromJson<List<DungeonMonsterData>>(json, "monsters");
            rareDrops = ExcelJsonLoader.LoadFromJson<List<DungeonRareDropData>>(json, "rareDrops");
            // DungeonDropData is a struct, so lookups on this list return copies.
            drops = ExcelJsonLoader.LoadFromJson<List<DungeonDropData>>(json, "drops");
            monsterAis = ExcelJsonLoader.LoadFromJson<List<DungeonMonsterAiData>>(json, "monsterAis");
        }

        /// <summary>
        /// エリア・マスター・データリストを参照。
        /// </summary>
        /// <returns></returns>
        public List<DungeonAreaData> GetAreaDataList()
        {
            return this.areas;
        }

        /// <summary>
        /// ダンジョン・マスター・データ・リストを参照。
        /// </summary>
        /// <param name="areaId"></param>
        /// <returns></returns>
        public List<DungeonData> GetDungeonDataList(int areaId = -1)
        {
            // -1 is the default and means "all areas", returning the live list itself; any other
            // value gives a new filtered list.
            if (areaId == -1) return dungeons;
            // The result is empty, not null, when the area has no dungeons.
            return dungeons.FindAll(x => x.areaId == areaId);
        }

        /// <summary>
        /// エリア・マスター・データ参照。
        /// </summary>
        /// <param name="areaId"></param>
        /// <returns></returns>
        public DungeonAreaData GetAreaData(int areaId)
        {
            // Returns the first area with this id, or null.
            return this.areas.Find(x => x.areaId == areaId);
        }

        /// <summary>
        /// ダンジョン・マスター・データ参照。
        /// </summary>
        /// <param name="areaId"></param>
        /// <param name="dungeonId"></param>
        /// <returns></returns>
        public DungeonData GetDungeonData(int areaId, int dungeonId)
        {
            // A dungeon is identified by area and dungeon id together, since dungeon ids may
            // repeat across areas.
            return dungeons.Find(x => x.areaId == areaId && x.dungeonId == dungeonId);
        }

        /// <summary>
        /// ダンジョン挑戦レベル・マスター・データ参照。
        /// </summary>
        /// <param name="areaId"></param>
        /// <param name="dungeonId"></param>
        /// <param name="difficulty"></param>
        /// <returns></returns>
        public DungeonLevelData GetDungeonLevelData(int areaId, int dungeonId, Difficulty difficulty)
        {
            // The Difficulty enum is stored as an int in the tables, so the enum values must match
            // the sheet's numbers.
            return levels.Find(x => x.areaId == areaId && x.dungeonId == dungeonId && x.difficulty == (int)difficulty);
        }

        /// <summary>
        /// ダンジョン・モンスター配置リストを参照。
        /// </summary>
        /// <param name="areaId"></param>
        /// <param name="dungeonId"></param>
        /// <param name="difficulty"></param>
        /// <param name="monsterType"></param>
        /// <returns></returns>
        public List<DungeonMonsterData> GetDungeonMonsterDataList(int areaId, int dungeonId, Difficulty difficulty, string monsterType = "")
        {
            // Query is deferred; it runs only when ToList is called below.
            IEnumerable<DungeonMonsterData> datas = 
                monsters.Where(x => x.areaId == areaId && x.dungeonId == dungeonId && x.difficulty == (int)difficulty);
            // An empty monsterType means no type filter, so every monster of the dungeon at this
            // difficulty is returned.
            if (monsterType != string.Empty)
            {
                // Compared case-insensitively, so "Boss" and "boss" match.
                datas = datas.Where(x => string.Compare(x.monsterType, monsterType, true) == 0);
            }
            // Always a new list; empty when nothing matches.
            return datas.ToList();
        }

        /// <summary>
        /// ダンジョン・モンスター確定ドロップ配置リストを参照。
        /// </summary>
        /// <param name="areaId"></param>
        /// <param name="dungeonId"></param>
        /// <param name="difficulty"></param>
        /// <returns></returns>
        public List<DungeonDropData> GetDungeonDropDataList(int areaId, int dungeonId, Difficulty difficulty)
        {
            // Returns an empty list, not null, when no rows match.
            return this.drops.FindAll(x => x.areaId == areaId && x.dungeonId == dungeonId && x.difficulty == (int)difficulty);
        }

        /// <summary>
        /// ダンジョン・モンスターの超レアドロップ配置リストを参照。
        /// </summary>
        /// <param name="areaId"></param>
        /// <param name="dungeonId"></param>
        /// <param name="difficulty"></param>
        /// <returns></returns>
        public List<DungeonRareDropData> GetDungeonRareDropDataList(int areaId, int dungeonId, Difficulty difficulty)
        {
            // Returns an empty list, not null, when no rows match.
            return this.rareDrops.FindAll(x => x.areaId == areaId && x.dungeonId == dungeonId && x.difficulty == (int)difficulty);
        }

        /// <summary>
        /// ダンジョン・モンスターの超レアドロップデータを参照。
        /// </summary>
        /// <param name="areaId"></param>
        /// <param name="dungeonId"></param>
        /// <param name="difficulty"></param>
        /// <param name="itemType"></param>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        public DungeonRareDropData GetDungeonRareDropData(int areaId, int dungeonId, Difficulty difficulty, string itemType, int itemIndex)
        {
            // Returns the first match on all five keys, or null.
            return this.rareDrops.Find(x => x.areaId == areaId && x.dungeonId == dungeonId && x.difficulty == (int)difficulty
                && x.itemIndex == itemIndex && x.itemType == itemType);
        }

        /// <summary>
        /// Returns null when no row has this typeIndex.
        /// </summary>
        public DungeonMonsterAiData GetDungeonMonsterAiData(int aiTypeIndex)
        {
            return monsterAis.Find(x => x.typeIndex == aiTypeIndex);
        }
    }

}
