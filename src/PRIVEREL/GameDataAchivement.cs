/*
 * Static helpers that read and update the AchivementProgress in the GameDataManager singleton's
 * GameData. They fetch it on every call and change it in place, so nothing needs to be written
 * back. Counters go up by one per call, except money, which adds an amount and is kept at zero or
 * above. Stage, weapon and armor flags are set by index into fixed-size arrays, so each index must
 * be in range or the call throws IndexOutOfRangeException.
 */
using UnityEngine;

namespace PRIVEREL
{
    public class GameDataAchivement
    {
        /// <summary>
        ///  実績達成
        /// </summary>
        /// <returns>The achivement progress.</returns>
        public static AchivementProgress _setAchivementClear( int id,bool flag )
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;
            // id must be 0 to 88, and the returned object is the live one in GameData.
            _ahcivement.AchivementClear[id] = flag;
            return _ahcivement;
        }

        /// <summary>
        /// 特定ステージクリア実績チェック取得
        /// </summary>
        /// <returns>The achivement clear.</returns>
        public static bool[] _getAchivementClear()
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;
            // Returns the stored array itself, so writes into it change the progress directly.
            return _ahcivement.AchivementClear;
        }

        /// <summary>
        /// 進捗全体を取得
        /// </summary>
        public static AchivementProgress _getAchivement()
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;
            return _ahcivement;
        }

        /// <summary>
        /// 進捗全体をセット
        /// </summary>
        public static void _setAchivement( AchivementProgress Achivement)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            // Replaces the whole object; references taken earlier from _getAchivement still point
            // to the old one, which is no longer part of GameData.
            gamedata.AchivementProgresses = Achivement;
        }

        /// <summary>
        /// 難易度毎クリア実績
        /// </summary>
        public static void AchivementStageClearNumAdd(Difficulty dif)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;

            // A Difficulty whose numeric value is 1 goes to slot 0 and value 3 to slot 2. Values
            // outside 1 to 3 throw before the total below is incremented.
            _ahcivement.AchivementStageClearNum[((int)dif)-1]++;
            _ahcivement.AchivementQuestClearNum++;
        }

        /// <summary>
        /// モンスタークラッシュ実績チェック
        /// </summary>
        public static void _achivementMonsterCrushAdd()
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;
            _ahcivement.AchivementMonsterCrushNum++;
        }

        /// <summary>
        /// お金実績チェック
        /// </summary>
        public static void _achivementGoldAdd(int GetGold)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;
            // A negative amount can lower the total, but Clamp keeps it at 0 or above: 50 plus -80
            // becomes 0.
            _ahcivement.AchivementMoneyNum = Mathf.Clamp(_ahcivement.AchivementMoneyNum + GetGold,0,int.MaxValue);
        }

        /// <summary>
        /// 武器、防具の入手実績
        /// </summary>
        public static void _achivementItemGet(Item Additem)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;
            switch (Additem.itemType)
            {
                case (int)ItemType.Weapon:
                    WeaponData weapon = MasterDataWeapon.Instance.GetWeaponData(Additem.id);
                    // Same flag and column rule as GameData.AddItemData; setting a flag that is
                    // already true changes nothing.
                    _ahcivement.AchivementWeaponGet[weapon.type,weapon.index - weapon.type * 23] = true;
                    break;
                case (int)ItemType.Armor:
                    ArmorData armor = MasterDataArmor.Instance.GetArmorData(Additem.id);
                    _ahcivement.AchivementArmorGet[armor.armorId] = true;
                    break;
            }
        }

        /// <summary>
        /// 武器レベル９達成数
        /// </summary>
        public static void _achivementWeaponLevel9(WeaponData weapon)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;
            // weapon.type picks one of the three counters, so it must be 0 to 2.
            _ahcivement.AchivementWeaponLevelUp[weapon.type]++;
        }

        /// <summary>
        /// 防具レベル９達成数
        /// </summary>
        public static void _achivementArmorLevel9()
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;
            _ahcivement.AchivementArmorLevelUp++;
        }

        /// <summary>
        /// 武器強化達成数
        /// </summary>
        public static void _achivementItemUpgrade()
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;
            _ahcivement.AchivementUpGrade++;
        }

        /// <summary>
        /// エボリューション達成数
        /// </summary>
        public static void _achivementEvolutionAdd()
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            AchivementProgress _ahcivement = gamedata.AchivementProgresses;
            _ahcivement.AchivementEvolution++;
        }

		public static void _achivementThrowAdd(string tag,int weapon)
		{
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
			AchivementProgress _ahcivement = gamedata.AchivementProgresses;
			// Only the exact, case-sensitive tag Player adds 1 and any other tag adds 0. weapon is
			// still used as an index either way, so it must be 0 to 2.
			_ahcivement.AchivementThrow[weapon] += (tag=="Player")? 1 : 0;
		}
    }
}
