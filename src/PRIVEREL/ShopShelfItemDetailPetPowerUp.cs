/*
 * Shows the pet upgrade panel. Setup stores the id, type and guid, sets and sizes the banner once,
 * then calls Reload. Reload finds the pet's index in master data, reads its current level from
 * GameDataManager, and shows price, level and strength for that level and the next. Reload does
 * not touch the banner, so calling it refreshes only the texts, the rarity and the button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// ペットを強化する
	/// </summary>
	public class ShopShelfItemDetailPetPowerUp : ShopShelfItemDetail
	{
		[SerializeField] private Text _itemNameText;
		[SerializeField] private Text _itemPriceText;
		[SerializeField] private Text _levelBeforeText;
		[SerializeField] private Text _levelAfterText;
		[SerializeField] private Text _strengthBeforeText;
		[SerializeField] private Text _strengthAfterText;
		[SerializeField] private Button _powerupButton;
		[SerializeField] private RectTransform _itemBanner;

		public override void Setup(ItemType type, int id, string guid = "")
		{
			var sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(type, id);
			var item = MasterDataUtility.GetItemBaseData(type, id);
			PetData petData = CalviVio.Singleton<MasterDataPet>.Instance.GetPetData(id);
			PetStatus petStatus = CalviVio.Singleton<GameDataManager>.Instance.GetPet((PetId)petData.index);


			PetParamData beforeParam =
				CalviVio.Singleton<MasterDataPet>.Instance.GetPetParamData(id, petStatus.level);
			PetParamData afterParam =
				CalviVio.Singleton<MasterDataPet>.Instance.GetPetParamData(id, petStatus.level + 1);

			_itemId = id;
			_itemType = type;
			_itemGuid = guid;
			_bannerImage.sprite = sprite;

			// バナーのサイズを調整する
			Vector2 targetDefaultSize = new Vector2(_bannerImage.sprite.rect.width,
				_bannerImage.sprite.rect.height);
			_bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(targetDefaultSize, new Vector2(64, 176));
			Reload();
		}

		public override void Reload()
		{
			var item = MasterDataUtility.GetItemBaseData(_itemType, _itemId);
			PetData petData = CalviVio.Singleton<MasterDataPet>.Instance.GetPetData(_itemId);
			// The item id maps to a PetData, whose index cast to PetId selects the player's pet
			// status.
			PetStatus petStatus = CalviVio.Singleton<GameDataManager>.Instance.GetPet((PetId)petData.index);

			PetParamData beforeParam = CalviVio.Singleton<MasterDataPet>.Instance.GetPetParamData(_itemId, petStatus.level);
			PetParamData afterParam = CalviVio.Singleton<MasterDataPet>.Instance.GetPetParamData(_itemId, petStatus.level + 1);

			// If the next-level row is missing, the after values repeat the current ones and the
			// button is disabled. Otherwise the button is explicitly re-enabled, because an
			// earlier Reload may have turned it off.
			if (afterParam == null)
			{
				afterParam = beforeParam;
				_powerupButton.interactable = false;
			}
			else
			{
				_powerupButton.interactable = true;
			}

			_itemNameText.text = item.itemName;
			// The price comes from the current level's row: a level 2 pet shows row 2's price
			// beside levels 2 and 3.
			_itemPriceText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_PRICE,
				CalviVio.Singleton<LanguageManager>.Instance.Current, beforeParam.price);
			_levelBeforeText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(
				TextId.SHOP_BLACKSMITH_LEVEL,
				CalviVio.Singleton<LanguageManager>.Instance.Current, beforeParam.level);
			_levelAfterText.text = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.SHOP_BLACKSMITH_LEVEL,
				CalviVio.Singleton<LanguageManager>.Instance.Current, afterParam.level);
			_strengthBeforeText.text = string.Format("{0}", beforeParam.strength);
			_strengthAfterText.text = string.Format("{0}", afterParam.strength);

			_rarityStar.SetRarity(item.rarity);
		}

		public override void OnTapActionButton()
		{
		}
	}
}
