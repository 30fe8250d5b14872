/*
 * Shows a consumable item for sale, filling everything in a single Setup call with no Reload. The
 * name, description, price and rarity come from the item's base data. The banner comes from
 * ResidentResourceManager and the quantity from MasterDataItem.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// 消費アイテムの ItemDetail
	/// </summary>
	public class ShopShelfItemDetailItem : ShopShelfItemDetail
	{
		[SerializeField] private Text _itemNameText;
		[SerializeField] private Text _priceText;
		[SerializeField] private Text _descriptionText;
		[SerializeField] protected Image _frameImage;
		[SerializeField] protected Text _ItemNumber;

		public override void Setup(ItemType itemType, int id, string uid = "")
		{
			ItemBaseData itemBaseData = MasterDataUtility.GetItemBaseData(itemType, id);
			var sprite = CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetConsumeItemBannerSprite(id);
			
			_itemId = id;
			_itemType = itemType;
			_itemGuid = uid;
			
			_bannerImage.sprite = sprite;
			_itemNameText.text = itemBaseData.itemName;
			_priceText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_PRICE, CalviVio.Singleton<LanguageManager>.Instance.Current, itemBaseData.itemPrice);
			_descriptionText.text = itemBaseData.itemDescription;
			_frameImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadFrameSprite(_itemType, _itemId);
			// Stores the master-data amount for this id in the inherited itemAmount and shows it
			// through the COM_ITEM_NUM text.
			itemAmount = CalviVio.Singleton<MasterDataItem>.Instance.GetItemData(id).amount;
			_ItemNumber.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.COM_ITEM_NUM,
				CalviVio.Singleton<LanguageManager>.Instance.Current, itemAmount);

			_rarityStar.SetRarity(itemBaseData.rarity);
			
			Vector2 targetDefaultSize = new Vector2(_bannerImage.sprite.rect.width, _bannerImage.sprite.rect.height);
			_bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(targetDefaultSize, new Vector2(64, 176));
		}

		public override void OnTapActionButton()
		{
			
		}
	}
}
