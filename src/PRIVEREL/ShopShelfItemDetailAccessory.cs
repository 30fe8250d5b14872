/*
 * Fills the accessory detail panel from the item base data: name, price, description, frame,
 * rarity stars and a banner resized to the 64x176 frame.
 */
using UnityEngine;
using PRIVEREL;
using CalviVio;
using UnityEngine.UI;

namespace PRIVEREL
{
    public class ShopShelfItemDetailAccessory : ShopShelfItemDetail
    {
        [SerializeField]private Text _itemNameText;

        [SerializeField]private Text _priceText;
        [SerializeField]private Text _descriptionText;
        [SerializeField]protected Image _frameImage;
        /// <summary>
        /// The uid argument is ignored and itemGuid is always cleared, so this panel never refers
        /// to an owned instance.
        /// </summary>
        public override void Setup(ItemType itemType, int id, string uid = "")
        {
            var item = MasterDataUtility.GetItemBaseData(itemType, id);

            var image = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadAccessoryBannerSprite(id);

            _itemId = id;
            _itemType = itemType;
            _itemGuid = string.Empty;
            _bannerImage.sprite = image;
            _itemNameText.text = item.itemName;
            // The D format needs an integral price; for example, a price of 150 shows as 150G.
            _priceText.text = string.Format("{0:D}G", item.itemPrice);
            _descriptionText.text = string.Format("{0}", item.itemDescription);
            _frameImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadFrameSprite(_itemType, _itemId);
            _rarityStar.SetRarity(item.rarity);
            var bannerWide = _bannerImage.sprite.rect;
            var banner = new Vector2(bannerWide.width, _bannerImage.sprite.rect.height);
            _bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(banner, new Vector2(64.0f, 176.0f));

        }

        /// <summary>
        /// Overridden with an empty body, so tapping plays no sound on this panel.
        /// </summary>
        public override void OnTapActionButton()
        {
        }
    }
}
