/*
 * Copies the id and guid of an owned accessory Item; the parameters are not kept.
 */
namespace PRIVEREL
{
    /// <summary>
    /// ユーザーが持っている装飾品クラス
    /// </summary>
    public class UserAccessoryData : UserData
    {
        public int id;
        public string guid = string.Empty;

        public UserAccessoryData(Item item)
        {
            id = item.id;
            guid = item.guid;
        }
    }
}
