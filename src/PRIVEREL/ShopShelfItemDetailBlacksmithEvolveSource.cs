/*
 * Shows the evolve-source entry of the weapon copy screen. Setup stores the id, type and guid,
 * then RefreshView loads the banner and frame sprites and fills in the name and rarity from the
 * item's base data. No price is shown, and the action tap does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// 武器コピーの進化元の ItemDetail
	/// </summary>
	public class ShopShelfItemDetailBlacksmithEvolveSource : ShopShelfItemDetail
	{
		[SerializeField] private Button _selectButton;
		[SerializeField] private Text _itemNameText;


		[SerializeField] protected Image _frameImage;

		public override void Setup(ItemType itemType, int id, string guid = "")
		{
			_itemId = id;
			_itemType = itemType;
			_itemGuid = guid;
			RefreshView();
		}

		/// <summary>
		/// Viewを更新する
		/// </summary>
		public void RefreshView()
		{
			var sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(
				_itemType, _itemId);
			_bannerImage.sprite = sprite;

			var item = MasterDataUtility.GetItemBaseData(_itemType, _itemId);
			_frameImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadFrameSprite(_itemType, _itemId);
			_itemNameText.text = item.itemName;
			_rarityStar.SetRarity(item.rarity);
			
			// The banner is sized the same way as in the other detail panels: its pixel size and
			// the 64 by 176 bound go through reSizeFrameBanner.
			Vector2 targetDefaultSize = new Vector2(_bannerImage.sprite.rect.width, _bannerImage.sprite.rect.height);
			_bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(targetDefaultSize, new Vector2(64, 176));
		}

		public override void OnTapActionButton()
		{
		}
	}
}
