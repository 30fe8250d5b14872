/*
 * Shows one item whose price comes from GameDataEquipment.GetItemPrice, keyed by the guid, the
 * type as a number, and the id. Name and rarity come from the item's base data. Clear resets the
 * stored id, type and guid and blanks the banner and price.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// 武器屋の機能 ItemDetail
	/// </summary>
	public class ShopShelfItemDetailPawn : ShopShelfItemDetail
	{
		[SerializeField] private Text _itemNameText;
		[SerializeField] private Text _priceText;

		[SerializeField] protected Image _frameImage;

		public override void Setup(ItemType type, int id, string guid = "")
		{
			var sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(
				type, id);
			
			var item = MasterDataUtility.GetItemBaseData(type, id);
			// The price lookup takes the guid as well as the type and id, unlike the other panels,
			// which read the price from master data.
			var price = GameDataEquipment.GetItemPrice(guid, (int) type, id);

			_itemId = id;
			_itemType = type;
			_itemGuid = guid;
			
			_bannerImage.sprite = sprite;
			_itemNameText.text = item.itemName;
			_priceText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_PRICE, CalviVio.Singleton<LanguageManager>.Instance.Current,
				price);
			_frameImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadFrameSprite(_itemType, _itemId);
			_rarityStar.SetRarity(item.rarity);
			
			Vector2 targetDefaultSize = new Vector2(_bannerImage.sprite.rect.width, _bannerImage.sprite.rect.height);
			_bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(targetDefaultSize, new Vector2(64, 176));
		}
		public override void OnTapActionButton()
		{
			
		}

		/// <summary>
		/// Clear leaves the name text, frame and rarity stars unchanged; of the texts, only the
		/// price is rewritten, with the value 0.
		/// </summary>
		public void Clear()
		{
			_itemId = 0;
			_itemType = ItemType.None;
			_itemGuid = string.Empty;
			_bannerImage.sprite = null;
			_priceText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_PRICE, CalviVio.Singleton<LanguageManager>.Instance.Current,
				0);
		}
	}
}
