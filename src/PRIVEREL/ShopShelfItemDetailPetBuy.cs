/*
 * Shows a pet offered for purchase in a single Setup call. The name, description, price and rarity
 * come from the item's base data. The strength figure comes from the pet parameter row for level
 * 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// ペットを購入する
	/// </summary>
	public class ShopShelfItemDetailPetBuy : ShopShelfItemDetail
	{
		[SerializeField] private Text _itemNameText;
		[SerializeField] private Text _itemPriceText;
		[SerializeField] private Text _itemDescriptionText;
		[SerializeField] private Text _itemStrengthText;
		[SerializeField] private RectTransform _itemBanner;

		public override void Setup(ItemType type, int id, string guid = "")
		{
			var sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(type, id);
			var item = MasterDataUtility.GetItemBaseData(type, id);

			// Reads the level 1 row, so the strength shown is fixed per pet id and does not depend
			// on any owned pet.
			PetParamData param = CalviVio.Singleton<MasterDataPet>.Instance.GetPetParamData(id, 1);

			_itemId = id;
			_itemType = type;
			_itemGuid = guid;
			_bannerImage.sprite = sprite;
			_itemNameText.text = string.Format("{0}", item.itemName);
			_itemDescriptionText.text = item.itemDescription;
			_itemPriceText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_PRICE,
				CalviVio.Singleton<LanguageManager>.Instance.Current,
				item.itemPrice);
			_itemStrengthText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_STRENGTH_COUNT, CalviVio.Singleton<LanguageManager>.Instance.Current,
				param.strength);
			_rarityStar.SetRarity(item.rarity);

			// バナーのサイズを調整する
			Vector2 targetDefaultSize = new Vector2(_bannerImage.sprite.rect.width,
				_bannerImage.sprite.rect.height);
			_bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(targetDefaultSize, new Vector2(64, 176));
		}

		public override void OnTapActionButton()
		{
		}
	}
}
