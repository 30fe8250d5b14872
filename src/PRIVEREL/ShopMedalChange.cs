using System;
namespace PRIVEREL
{
    [Serializable]
    /// <summary>
    /// ショップメダルクラス
    /// </summary>
    public class ShopMedalChange
    {
        //ショップin
        public int ShopId;
        //ショップの回転率
        public int TurnoverRate;
    }
}
