/*
 * Keeps only the item's guid, in a private field.
 */
namespace PRIVEREL
{
    /// <summary>
    /// ユーザーが所持しているアイテムクラス
    /// </summary>
    public class UserItemData : UserData
    {
        private string guid = string.Empty;

        public UserItemData(Item item)
        {
            guid = item.guid;
        }
    }
}
