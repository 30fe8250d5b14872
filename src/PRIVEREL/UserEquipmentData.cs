/*
 * Copies an Item's type, id and guid into plain fields; later changes to that Item are not
 * reflected here.
 */
namespace PRIVEREL
{
    /// <summary>
    /// ユーザーが持っている装備品のクラス。Itemクラスラップ。
    /// </summary>
    public class UserEquipmentData : UserData
    {
        public int itemId;
        public ItemType itemType = ItemType.None;
        public string itemGuid = string.Empty;

        public UserEquipmentData(Item item)
        {
            itemType = item.GetItemType();
            itemId = item.id;
            itemGuid = item.guid;
        }
    }
}
