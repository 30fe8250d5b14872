/*
 * Shows a weapon for purchase in a single Setup call. Attack, durability, battle points and time
 * come from the weapon's level 1 parameter row, and the name, price and rarity from its base data.
 * The banner is the weapon sprite from ResidentResourceManager and the frame comes from
 * LocalResourceManager. There is no before and after comparison here.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// 武器を購入する
	/// </summary>
	public class ShopShelfItemDetailWeapon : ShopShelfItemDetail
	{
		[SerializeField] private Text _itemNameText;
		[SerializeField] private Text _priceText;
		[SerializeField] private Text _strengthCountText;
		[SerializeField] private Text _durabilityCountText;
		[SerializeField] private Text _battlePointText;
		[SerializeField] private Text _timeCountText;
		[SerializeField] protected Image _frameImage;

		public override void Setup(ItemType itemType, int id, string uid = "")
		{
			ItemBaseData itemBaseData = MasterDataUtility.GetItemBaseData(itemType, id);
			// Reads the level 1 row, so the stats shown are fixed per weapon id.
			WeaponParameterData weaponParameterData =
				CalviVio.Singleton<MasterDataWeapon>.Instance.GetWeaponParameterData(id, 1);
			var sprite = CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetWeaponSprite(id);

			_itemId = id;
			_itemType = itemType;
			_itemGuid = uid;

			_bannerImage.sprite = sprite;
			_itemNameText.text = itemBaseData.itemName;
			_priceText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_PRICE, CalviVio.Singleton<LanguageManager>.Instance.Current, itemBaseData.itemPrice);
			_strengthCountText.text =
				CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.SHOP_BLACKSMITH_STRENGTH_COUNT,
					CalviVio.Singleton<LanguageManager>.Instance.Current, weaponParameterData.attack);
			_durabilityCountText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_DURABILITY_COUNT,
				CalviVio.Singleton<LanguageManager>.Instance.Current, weaponParameterData.durability);
			_battlePointText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_BATTLE_POINT_COUNT,
				CalviVio.Singleton<LanguageManager>.Instance.Current, weaponParameterData.useBp);
			// The time value is formatted with the SHOP_BLACKSMITH_MERCHANT_COUNT text id.
			_timeCountText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_MERCHANT_COUNT, CalviVio.Singleton<LanguageManager>.Instance.Current,
				weaponParameterData.time);
			_frameImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadFrameSprite(_itemType, _itemId);

			_rarityStar.SetRarity(itemBaseData.rarity);
			
			Vector2 targetDefaultSize = new Vector2(_bannerImage.sprite.rect.width, _bannerImage.sprite.rect.height);
			_bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(targetDefaultSize, new Vector2(64, 176));
		}

		public override void OnTapActionButton()
		{
		}
	}
}
