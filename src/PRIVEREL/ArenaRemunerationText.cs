/*
 * Fills one row of an arena reward list: a clear mark, a localized win-count line and a line
 * naming the reward item and its kind. SetUpItemKind turns an item type and id into a display
 * name. It treats id 9999 as a special entry instead of looking it up in item master data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CalviVio;

namespace PRIVEREL
{
    public class ArenaRemunerationText : MonoBehaviour
    {
        [SerializeField]
        public Text WinOutText;
        [SerializeField]
        public Text ItemTypeText;
        [SerializeField]
        public GameObject ArenaClearMark;

        public void SetUp(int ClearNum,string Winouttext, int ItemTypenum,string type,int ItemnameID)
        {
            // Hidden first so a reused row does not keep an earlier clear mark when ClearNum is
            // zero or less.
            ArenaClearMark.gameObject.SetActive(false);
            if (ClearNum > 0)
            {
                ArenaClearMark.gameObject.SetActive(true);
            }
            WinOutText.text = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)(7005), (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, new object[] { Winouttext });
            // The second text id is offset by item type, so type 2 reads text 7009, formatted with
            // the item id.
            ItemTypeText.text = SetUpItemKind(ItemTypenum, ItemnameID) + " / " + Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)(7007 + ItemTypenum), (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, new object[] { ItemnameID });
        }
        public string SetUpItemKind(int itemtype,int itemnameID)
        {
            var itemType = (ItemType)itemtype;
            string ItemKind = string.Empty;
            // For id 9999, weapon and accessory share text 7006 and every other type gets a fixed
            // literal; no item data is read.
            if (itemnameID == 9999)
            {

                switch (itemType)
                {
                    case ItemType.Weapon:
                        ItemKind = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)(7006), (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
                        break;
                    case ItemType.Accessory:
                        ItemKind = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)(7006), (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
                        break;
                    default:
                        ItemKind = "表示なし";
                        break;
                }
                return ItemKind;
            }
            else
            { 
                ItemBaseData data;
                // Any other id is resolved through item master data, and its itemName is returned.
                data = MasterDataUtility.GetItemBaseData(itemType , itemnameID);
                ItemKind = data.itemName;
            }
            return ItemKind;
        }
    }
}
