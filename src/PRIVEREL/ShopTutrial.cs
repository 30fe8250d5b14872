/*
 * Serializable set of bool flags, one general and one per shop, saved in GameData.shopTutrial;
 * every flag starts false.
 */
using System;
using PRIVEREL.ShopVillage;

namespace PRIVEREL
{
    /// <summary>
    /// 各店舗ごとのチュートリアル表示を管理するクラスです
    /// </summary>
    [Serializable]
    public class ShopTutrial
    {
        public bool showShopTutrial;

        public bool showShopPawnTutrial;
        public bool showShopBlackSmithTutrial;
        public bool showShopEvolveTutrial;
        public bool showShopBarterTutrial;
        public bool showShopPetTutrial;
    }
}
