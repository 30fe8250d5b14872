/*
 * Shows one barter shelf entry. Setup stores the item and picks the banner and frame sprites, then
 * calls Reload. Reload fills the medal cost, item name, description, remaining exchange count and
 * rarity. Reload is public and can be called again to refresh the texts without reloading sprites.
 */
using UnityEngine;
using PRIVEREL;
using CalviVio;
using UnityEngine.UI;

namespace PRIVEREL
{
    public class ShopShelfItemDetailBarter : ShopShelfItemDetail
    {
        [SerializeField]private Text _barterItemNameText;
        [SerializeField]private Text _medalText;
        [SerializeField]protected Image _frameImage;
        [SerializeField]private Text _ItemDescription;
		[SerializeField]private Text _ItemChangeLimit;
        public override void Setup(ItemType type, int id, string guid = "")
        {
            _itemId = id;
            _itemType = type;
            _itemGuid = guid;
            // Id 9999 has no banner of its own. Both the banner and the frame use the fixed frame
            // sprite: the weapon one for weapons and the accessory one for other types.
            if(_itemId != 9999){	
                var image = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(_itemType, _itemId);
                _bannerImage.sprite = image;
                _frameImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadFrameSprite(_itemType, _itemId);
            }else{
                var image = (itemType == ItemType.Weapon) ? CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetLockReleaseWeaponFrame() : CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetLockReleaseAccessoryFrame();
                _bannerImage.sprite = image;
                _frameImage.sprite = (itemType == ItemType.Weapon) ? CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetLockReleaseWeaponFrame() : CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetLockReleaseAccessoryFrame();
            }
            var bannerWide = _bannerImage.sprite.rect;
            var banner = new Vector2(bannerWide.width, _bannerImage.sprite.rect.height);
            _bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(banner, new Vector2(64.0f, 176.0f));
            Reload();

        }

        public override void Reload()
        {
			var data = new BarterShopData();
			var item = new ItemBaseData();
            if(_itemId != 9999){
				// The name, description and rarity shown come from the barter row's own itemType
				// and itemId, which can differ from the shelf's type and id.
				data = CalviVio.Singleton<MasterDataShop>.Instance.GetBarterShopData(_itemType, _itemId);
				item = MasterDataUtility.GetItemBaseData(data.itemType, data.itemId);
            }else{
                // For id 9999, the item shown is consumable 13 for weapons and 14 otherwise. The
                // medal cost and limit still come from the barter row.
                if(itemType == ItemType.Weapon){
                    data = CalviVio.Singleton<MasterDataShop>.Instance.GetBarterShopData(_itemType, _itemId);
                    item = MasterDataUtility.GetItemBaseData(ItemType.Consume, 13);
                } else {
                    data = CalviVio.Singleton<MasterDataShop>.Instance.GetBarterShopData(_itemType, _itemId);
                    item = MasterDataUtility.GetItemBaseData(ItemType.Consume, 14);
                }
            }
			_medalText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)6603 , (LanguageColumnId)CalviVio.Singleton<LanguageManager>.Instance.Current , data.medal );

            _barterItemNameText.text = item.itemName;
            _ItemDescription.text = item.itemDescription;
			// Remaining exchanges are ItemLimit minus GetMedalChangeLimit for this ShopId; for
			// example, ItemLimit 5 with 2 returned shows 3. An ItemLimit of 0 hides the limit
			// text.
			var itemlimit = data.ItemLimit - CalviVio.Singleton<GameDataManager>.Instance.GameData.GetMedalChangeLimit(data.ShopId);
			if(data.ItemLimit != 0){
				_ItemChangeLimit.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)6611 , (LanguageColumnId)CalviVio.Singleton<LanguageManager>.Instance.Current , itemlimit);
			}else{
				_ItemChangeLimit.text = string.Empty;
			}

            _rarityStar.SetRarity(item.rarity);
        }

        public override void OnTapActionButton()
        {
        }
    }
}
