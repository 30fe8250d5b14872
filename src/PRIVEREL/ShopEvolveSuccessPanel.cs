/*
 * Dialog shown when an evolve succeeds. Setup shows the evolved item's name and its banner at
 * native size, then rebuilds a list of stat rows by cloning a hidden template row once for each
 * stat. A weapon gets four rows (attack, durability, useBattlePoint, time), armor gets one
 * (defence), and any other item type gets none. OK forwards to a callback that does nothing unless
 * assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL
{
    public class ShopEvolveSuccessPanel : SingletonMonoBehaviour<ShopEvolveSuccessPanel>
    {
        [SerializeField]
        private ShopEvolveParameterContent _templateParameter;

        [SerializeField]
        private Text _itemNameText;

        [SerializeField]
        private Image _itemImage;

        private System.Action _onTapOKButton = () => { };
        public System.Action onTapOKButton
        {
            set { _onTapOKButton = value; }
        }

        /// <summary>
        /// Holds only the clones made by AddContentParameter. The template is never added, so
        /// clearing this list never destroys the template.
        /// </summary>
        private List<ShopEvolveParameterContent> _parameters = new List<ShopEvolveParameterContent>();

        public void AwakeSingleton()
        {
        }

        public void OnTapOKButton()
        {
            _onTapOKButton();
        }

        public void Setup(string evolvedItemGuid)
        {
            Item item = Singleton<GameDataManager>.Instance.GetItem(evolvedItemGuid);
            ItemBaseData itemBaseData = MasterDataUtility.GetItemBaseData(item.GetItemType(), item.id);
            _itemNameText.text = itemBaseData.itemName;
            _itemImage.sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(item.GetItemType(), item.id);
            _itemImage.rectTransform.sizeDelta = new Vector2(_itemImage.sprite.rect.width, _itemImage.sprite.rect.height);

            SetupParameter(item);
        }

        public void SetupParameter(Item item)
        {
            // Old rows are removed at once with DestroyImmediate instead of at the end of the
            // frame, so a second Setup doesn't leave two sets of rows.
            _parameters.ForEach(x => { DestroyImmediate(x.gameObject); });
            _parameters.Clear();

            // Each label is a localized text id in the current language. Each value comes from a
            // UserWeaponData or UserArmorData built from the item.
            switch (item.GetItemType())
            {
                case ItemType.Weapon:
                    UserWeaponData weaponData = new UserWeaponData(item);
                    AddContentParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_HOME_TABLE_017, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), weaponData.statusBase.attack);
                    AddContentParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_HOME_TABLE_019, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), weaponData.statusBase.durability);
                    AddContentParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_HOME_TABLE_020, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), weaponData.statusBase.useBattlePoint);
                    AddContentParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_HOME_TABLE_021, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), weaponData.statusBase.time);
                    break;
                case ItemType.Armor:
                    UserArmorData armorData = new UserArmorData(item);
                    AddContentParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_HOME_TABLE_023, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), armorData.statusBase.defence);
                    break;
            }

            // 1つは残しておかないと以降でインスタンス化できないため非表示に
            _templateParameter.gameObject.SetActive(false);
        }

        public void AddContentParameter(string title, int value)
        {
            // Instantiate copies the template whether or not it is active, so the clone is
            // switched on explicitly.
            ShopEvolveParameterContent content = Instantiate(_templateParameter);
            content.gameObject.SetActive(true);
            // worldPositionStays false lets the clone take its layout from the shared parent.
            // SetParent adds it as the last child, so rows appear in the order they are added.
            content.transform.SetParent(_templateParameter.transform.parent, false);
            content.Setup(title, value);
            _parameters.Add(content);
        }
    }
}
