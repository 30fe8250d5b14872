/*
 * Wraps an owned weapon Item. The level comes from the item's first parameter and statusBase is
 * set up from the id and level. status is then derived from statusBase through GameDataStatus with
 * the tag Player.
 */
namespace PRIVEREL
{
    /// <summary>
    /// ユーザーが持っている武器クラス
    /// </summary>
    public class UserWeaponData : UserData
    {
        private Item _item;

        public int itemId;
        public int level;
        public string itemGuid = string.Empty;
        public WeaponStatusParam status  = new WeaponStatusParam();
        public WeaponStatusParam statusBase = new WeaponStatusParam();

        public UserWeaponData(Item item)
        {
            _item = item;

            itemId = item.id;
            itemGuid = item.guid;

            level = _item.GetParameter(Item.ItemParamaterIndexWeaponLevel);
            statusBase.Setup(itemId, level);
            status.Setup(itemId, level);
            //タイプごとに乗算部分を処理 仮引数に設定しているが初期化用
            status = GameDataStatus.GetweaponjobStatusUp ("Player",statusBase);
        }

        /// <summary>
        /// 指定した値でレベルアップする
        /// </summary>
        public void IncreaseLevel(int value)
        {
            level += value;
            // Writes into the paramaters list shared with the source Item; statusBase and status
            // keep their old values.
            _item.SetParameter(Item.ItemParamaterIndexWeaponLevel, level);
        }
    }
}
