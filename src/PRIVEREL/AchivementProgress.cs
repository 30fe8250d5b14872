/*
 * Achievement counters and flags held in GameData.AchivementProgresses and updated by
 * GameDataAchivement and GameData.AddItemData. The arrays have fixed sizes: 89 clear flags, 3
 * difficulty counts, a 3 by 30 weapon grid and 30 armor flags. Any index outside these throws.
 */
using System;

namespace PRIVEREL
{
    [Serializable]
    /// <summary>
    ///実績進捗クラス
    /// </summary>
    public class AchivementProgress
    {
        //全クリした数
        public int AchivementQuestClearNum;
        //モンスタークラッシュ数
        public int AchivementMonsterCrushNum;
        //お金
        public int AchivementMoneyNum;
        //防具レベ９達成した数
        public int AchivementArmorLevelUp;
        //アイテム強化した回数
        public int AchivementUpGrade;
        //エボリューションした回数
        public int AchivementEvolution;

        //特定ステージクリア実績チェック
        public bool[] AchivementClear = new bool[89];
        //難易度毎クリア実績
        public int[] AchivementStageClearNum = new int[3];
        //武器入手実績
        public bool[,] AchivementWeaponGet = new bool[3,30];
        //防具入手実績
        public bool[] AchivementArmorGet = new bool[30];

        /// <summary>
        /// Indexed by WeaponData.type, so only 0 to 2 are valid.
        /// </summary>
        public int[] AchivementWeaponLevelUp = new int[3]; 

		/// <summary>
		/// Indexed by the weapon argument of _achivementThrowAdd.
		/// </summary>
		public int[] AchivementThrow= new int[3];
    }
}
