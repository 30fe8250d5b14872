/*
 * Fills the armor detail panel with name, price, defence, frame, rarity stars and a banner resized
 * to the 64x176 frame. It reads the armor master data alongside the item base data.
 */
using UnityEngine;
using PRIVEREL;
using CalviVio;
using UnityEngine.UI;

namespace PRIVEREL
{
    public class ShopShelfItemDetailArmor : ShopShelfItemDetail
    {
        [SerializeField]private Text _itemNameText;
        [SerializeField]private Text _priceText;
        [SerializeField]private Text _defenceCountText;
        [SerializeField]protected Image _frameImage;
        public override void Setup(ItemType itemType, int id, string uid = "")
        {
            var item = MasterDataUtility.GetItemBaseData(itemType, id);
            var armorData = CalviVio.Singleton<MasterDataArmor>.Instance.GetArmorData(id);
            // Defence comes from the level 1 parameter row, so the panel shows the starting value
            // whatever level an owned piece has.
            var paraData = CalviVio.Singleton<MasterDataArmor>.Instance.GetArmorParameterData(id, 1);
            var image = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadArmorBannerSprite(id);
            _itemId = id;
            _itemType = itemType;
            _itemGuid = uid;
            _bannerImage.sprite = image;
            _itemNameText.text = item.itemName;
            // The price comes from the armor master row, not from the item base data as in the
            // accessory panel.
            _priceText.text = string.Format("{0:D}G", armorData.price);

            _defenceCountText.text = string.Format("{0:D}", paraData.defence);
            _frameImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadFrameSprite(_itemType, _itemId);
            _rarityStar.SetRarity(item.rarity);
            var bannerWide = _bannerImage.sprite.rect;
            var banner = new Vector2(bannerWide.width, _bannerImage.sprite.rect.height);
            _bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(banner, new Vector2(64.0f, 176.0f));
        }

        /// <summary>
        /// Empty override, so no tap sound is played.
        /// </summary>
        public override void OnTapActionButton()
        {

        }
    }
}
