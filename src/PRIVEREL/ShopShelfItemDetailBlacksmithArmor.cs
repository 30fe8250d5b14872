/*
 * Shows the armor upgrade panel. Setup stores the item id, type and owned-armor guid, then calls
 * Reload. Reload reads the owned armor's current level and compares the master-data parameter rows
 * for that level and the next. Price, level and defence are shown as before and after pairs, and
 * the price comes from the current level's row. PowerUpButton is re-enabled on each Reload and
 * disabled by OnTapActionButton, so a tap blocks a second tap until the panel reloads.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// 防具強化の ItemDetail
	/// </summary>
	public class ShopShelfItemDetailBlacksmithArmor : ShopShelfItemDetail
	{
		[SerializeField] private Text _itemNameText;
		[SerializeField] private Button _powerupButton;
		[SerializeField] private Text _priceText;
		[SerializeField] private Text _levelBeforeText;
		[SerializeField] private Text _levelAfterText;
		[SerializeField] private Text _defenceBeforeText;
		[SerializeField] private Text _defenceAfterText;
		[SerializeField] protected Image _frameImage;
		[SerializeField] private Button PowerUpButton;


		/// <summary>
		/// The fields must be set before Reload runs, since Reload looks everything up by _itemId,
		/// _itemType and _itemGuid.
		/// </summary>
		public override void Setup(ItemType type, int id, string guid = "")
		{
			_itemId = id;
			_itemType = type;
			_itemGuid = guid;
			Reload();
		}
		public override void Reload()
		{
			PowerUpButton.interactable = true;
			ArmorData armorData = CalviVio.Singleton<MasterDataArmor>.Instance.GetArmorData(_itemId);
			var item = MasterDataUtility.GetItemBaseData(_itemType, _itemId);
			UserArmorData userArmorData = GameDataEquipment.GetUserArmor(_itemGuid);
			// For an armor at level 3, this reads the rows for level 3 and level 4.
			ArmorParameterData beforeParam = CalviVio.Singleton<MasterDataArmor>.Instance.GetArmorParameterData(_itemId, userArmorData.level);
			ArmorParameterData afterParam = CalviVio.Singleton<MasterDataArmor>.Instance.GetArmorParameterData(_itemId, userArmorData.level + 1);

			var sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(
				ItemType.Armor, _itemId);
			
			_powerupButton.interactable = true;
			// If there is no row for the next level, the after column repeats the current values
			// (level 3 on both sides) and _powerupButton is disabled.
			if (afterParam == null)
			{
				afterParam = beforeParam;
				_powerupButton.interactable = false;
			}

			_bannerImage.sprite = sprite;
			_itemNameText.text = string.Format("{0}", item.itemName);
			_priceText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_PRICE, CalviVio.Singleton<LanguageManager>.Instance.Current,
				beforeParam.price);
			_levelBeforeText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_LEVEL, CalviVio.Singleton<LanguageManager>.Instance.Current, beforeParam.level);
			_levelAfterText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_LEVEL, CalviVio.Singleton<LanguageManager>.Instance.Current, afterParam.level);
			_defenceBeforeText.text = string.Format("{0}", beforeParam.defence);
			_defenceAfterText.text = string.Format("{0}", afterParam.defence);
			_frameImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadFrameSprite(_itemType, _itemId);

			_rarityStar.SetRarity(armorData.rarity);
			// The banner sprite's pixel size and the 64 by 176 bound go to the base class's
			// reSizeFrameBanner, and its result becomes the banner's sizeDelta.
			Vector2 targetDefaultSize = new Vector2(_bannerImage.sprite.rect.width, _bannerImage.sprite.rect.height);
			_bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(targetDefaultSize, new Vector2(64, 176));
		}

		public override void OnTapActionButton()
		{
			PowerUpButton.interactable = false;
		}
	}
}
