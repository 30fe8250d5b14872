/*
 * Shows the weapon upgrade panel, comparing the owned weapon at its current level with the next
 * level. Setup stores the id, type and guid and calls Reload. Reload reads the owned weapon's
 * level, fetches the parameter rows for that level and level plus one, and writes attack,
 * durability, battle points and time as before and after pairs. The banner comes from
 * ResidentResourceManager, not the LocalResourceManager used by the armor panel. PowerUpButton is
 * re-enabled on each Reload and disabled by OnTapActionButton.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// 武器強化の ItemDetail
	/// </summary>
	public class ShopShelfItemDetailBlacksmithWeapon : ShopShelfItemDetail
	{
		[SerializeField] private Button _powerupButton;
		[SerializeField] private Text _itemNameText;
		[SerializeField] private Text _priceText;
		[SerializeField] private Text _strengthBeforeText;
		[SerializeField] private Text _strengthAfterText;
		[SerializeField] private Text _levelBeforeText;
		[SerializeField] private Text _levelAfterText;
		[SerializeField] private Text _durabilityBeforeText;
		[SerializeField] private Text _durabilityAfterText;
		[SerializeField] private Text _battlePointBeforeText;
		[SerializeField] private Text _battlePointAfterText;
		[SerializeField] private Text _timeBeforeText;
		[SerializeField] private Text _timeAfterText;
		[SerializeField] protected Image _frameImage;
		/// <summary>
		/// These cache values from the last Reload: the owned level and the current level's price.
		/// </summary>
		private int _level;
		private int _price;
		[SerializeField] private Button PowerUpButton;

		public override void Setup(ItemType itemType, int id, string guid = "")
		{
			_itemId = id;
			_itemType = itemType;
			_itemGuid = guid;
			Reload();
		}

		public override void Reload()
		{
			PowerUpButton.interactable = true;
			var sprite = CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetWeaponSprite(_itemId);
			_bannerImage.sprite = sprite;
			_frameImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadFrameSprite(_itemType, _itemId);
			var item = MasterDataUtility.GetItemBaseData(_itemType, _itemId);
			UserWeaponData userWeaponData = GameDataEquipment.GetUserWeapon(_itemGuid);
			WeaponParameterData beforeParam = CalviVio.Singleton<MasterDataWeapon>.Instance.GetWeaponParameterData(_itemId, userWeaponData.level);
			// A level 5 weapon reads rows 5 and 6, and the price shown is taken from row 5.
			WeaponParameterData afterParam = CalviVio.Singleton<MasterDataWeapon>.Instance.GetWeaponParameterData(_itemId, userWeaponData.level + 1);
			
			_powerupButton.interactable = true;
			// If the next row is missing, the after values copy the current row so both columns
			// match, and _powerupButton is disabled.
			if (afterParam == null)
			{
				afterParam = beforeParam;
				_powerupButton.interactable = false;
			}

			_level = userWeaponData.level;
			_price = beforeParam.price;

			_itemNameText.text = string.Format("{0}", item.itemName);
			_priceText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.SHOP_BLACKSMITH_PRICE,
				CalviVio.Singleton<LanguageManager>.Instance.Current, beforeParam.price);
			_levelBeforeText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_LEVEL, CalviVio.Singleton<LanguageManager>.Instance.Current, beforeParam.level);
			_levelAfterText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_LEVEL, CalviVio.Singleton<LanguageManager>.Instance.Current, afterParam.level);
			_strengthBeforeText.text = string.Format("{0}", beforeParam.attack);
			_strengthAfterText.text = string.Format("{0}", afterParam.attack);
			_durabilityBeforeText.text = string.Format("{0}", beforeParam.durability);
			_durabilityAfterText.text = string.Format("{0}", afterParam.durability);
			_battlePointBeforeText.text = string.Format("{0}", beforeParam.useBp);
			_battlePointAfterText.text = string.Format("{0}", afterParam.useBp);
			_timeBeforeText.text = string.Format("{0}", beforeParam.time);
			_timeAfterText.text = string.Format("{0}", afterParam.time);
			_rarityStar.SetRarity(item.rarity);
			
			// The banner's pixel size and the 64 by 176 bound go through reSizeFrameBanner to set
			// the banner's sizeDelta.
			Vector2 targetDefaultSize = new Vector2(_bannerImage.sprite.rect.width, _bannerImage.sprite.rect.height);
			_bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(targetDefaultSize, new Vector2(64, 176));
		}

		public override void OnTapActionButton()
		{
			PowerUpButton.interactable = false;
		}
	}
}
