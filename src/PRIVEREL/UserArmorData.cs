/*
 * Wraps an owned armor Item, reading the level from its first parameter and building status values
 * from the armor id and level. IncreaseLevel writes the new level back into the item's parameter
 * list.
 */
namespace PRIVEREL
{
    /// <summary>
    /// ユーザーが持っている装部クラス
    /// </summary>
    public class UserArmorData : UserData
    {
        private Item _item;

        public int id;
        public int level;
        public string guid = string.Empty;
        public ArmorStatusParameter status = new ArmorStatusParameter();
        public ArmorStatusParameter statusBase = new ArmorStatusParameter();

        public UserArmorData(Item item)
        {
            _item = item;

            id = item.id;
            guid = item.guid;
            
            level = item.GetParameter(Item.ItemParamaterIndexArmorLevel);

            // A default Item has a null guid, and then both status objects stay as constructed.
            if(item.guid != null)
            {
                statusBase.Setup(id, level);
                status.Setup(id, level);
                // Replaces the object that Setup just filled, so status holds what GameDataStatus
                // returns.
                status = GameDataStatus.GetArmorStatusParam(id, level);
            }
        }

        /// <summary>
        /// 指定した値でレベルアップする
        /// </summary>
        public void IncreaseLevel(int value)
        {
            level += value;
            // The stored Item is a copy but shares its paramaters list with the source, so the new
            // level shows there too. Level 3 plus 2 writes 5, and status is not recomputed.
            _item.SetParameter(Item.ItemParamaterIndexArmorLevel, level);
        }
    }
}
