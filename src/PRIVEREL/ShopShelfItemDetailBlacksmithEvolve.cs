/*
 * Shows the evolve-target entry of the weapon copy screen. Setup stores the item and also copies
 * its guid into the static baseItemGuid, which every instance shares. RefreshView then fills in
 * the banner, frame, name, price and rarity. The price comes from the evolve rate table for the
 * item's rarity, not from the item's own base data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// 武器コピーの進化先の ItemDetail
	/// </summary>
	public class ShopShelfItemDetailBlacksmithEvolve : ShopShelfItemDetail
	{
		[SerializeField] private Text _itemNameText;
		[SerializeField] private Text _priceText;
		/// <summary>
		/// Holds the price last read from the evolve rate table.
		/// </summary>
		private int _price;

		[SerializeField] protected Image _frameImage;
		
		/// <summary>
		/// 装備していた項目のGUID
		/// </summary>
		public static string baseItemGuid = string.Empty;

		public override void Setup(ItemType itemType, int id, string guid = "")
		{
			_itemId = id;
			_itemType = itemType;
			_itemGuid = guid;
			baseItemGuid = _itemGuid;
			RefreshView();
		}
		
		/// <summary>
		/// Viewを更新する
		/// </summary>
		public void RefreshView()
		{
			var item = MasterDataUtility.GetItemBaseData(_itemType, _itemId);
			var sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(
				_itemType, _itemId);

			_bannerImage.sprite = sprite;
			_frameImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadFrameSprite(_itemType, _itemId);
			
			var evolveRateTable = CalviVio.Singleton<MasterDataEvolve>.Instance.GetEvolveRateTableData(item.rarity);
			// When the rarity has no rate table, this returns after the banner and frame are set,
			// leaving the name, price and rarity from the previously shown item.
			if (evolveRateTable == null)
			{
				return;
			}
			_price = evolveRateTable.price;
			
			_itemNameText.text = string.Format("{0}", item.itemName);
			_priceText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.SHOP_BLACKSMITH_PRICE, 
				CalviVio.Singleton<LanguageManager>.Instance.Current, _price);
			_rarityStar.SetRarity(item.rarity);
			
			Vector2 targetDefaultSize = new Vector2(_bannerImage.sprite.rect.width, _bannerImage.sprite.rect.height);
			_bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(targetDefaultSize, new Vector2(64, 176));
		}
		
		public override void OnTapActionButton()
		{
			
		}
	}
}
