/*
 * Fills one cell of an equipment list in Unity UI from an Item. Setup stores the item, loads its
 * banner and frame sprites, and scales the banner to the cell. It then shows or hides four badges:
 * equipped, rarity, level or remaining count, and an attack or defence line. Each badge is visible
 * only when its source reports something. The stored item is exposed through the item property, so
 * a detail panel can read it back from the cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL
{
	public class CharacterEquipmentContent : MonoBehaviour
	{
		[SerializeField] private Image _frameImage = null;
		[SerializeField] private Image _itemImage = null;
		[SerializeField] private RectTransform _itemObject = null;
		[SerializeField] private GameObject _ItemEquipment = null;
		[SerializeField] private GameObject _ItemRare = null;
		[SerializeField] private Text _ItemRareText = null;
		[SerializeField] private GameObject _itemlevelPanel = null;
		[SerializeField] private Text _itemLevelText = null;
		[SerializeField] private GameObject _itemStatusPanel = null;
		[SerializeField] private Text _itemStatusText = null;

		/// <summary>
		/// Starts as a fresh Item so item returns an object even before Setup runs; Setup replaces
		/// it with the caller's instance.
		/// </summary>
		private Item _item = new Item();
		public Item item
		{
			get
			{
				return _item;
			}
		}
		public void Setup(Item item)
		{
			_item = item;
			ItemBaseData itembasedata = MasterDataUtility.GetItemBaseData(_item.GetItemType(), _item.id);


			_itemImage.sprite = LocalResourceManager.Instance.LoadBannerSprite((ItemType)_item.itemType,_item.id);
			_frameImage.sprite = LocalResourceManager.Instance.LoadFrameSprite((ItemType)_item.itemType, _item.id);

			Vector2 bannersize;
			// The banner's native pixel size comes from the loaded sprite's rect, so
			// LoadBannerSprite must return a sprite for this item.
			bannersize = new Vector2(_itemImage.sprite.rect.width,_itemImage.sprite.rect.height);

			(_itemImage.rectTransform).sizeDelta = reSizeFrameBanner(bannersize,new Vector2(120, 352));

			//装備の場合はフラグをたてる
			if (GameDataEquipment.IsEquipment(item.guid))
			{
				// The equipped badge follows GameDataEquipment.IsEquipment for this guid and is
				// reset on every Setup, so reused cells don't keep a stale flag.
				_ItemEquipment.gameObject.SetActive(true);
			}
			else
			{
				_ItemEquipment.gameObject.SetActive(false);
			}

			_ItemRareText.text = GameDataEquipment.GetRareString((ItemType)_item.itemType, _item.id);
			// An empty rarity string means no rarity, and the badge is hidden.
			if (_ItemRareText.text != string.Empty)
			{
				_ItemRare.gameObject.SetActive(true);

			}
			else
			{
				_ItemRare.gameObject.SetActive(false);
			}
				
			//レベルを設定

			_itemLevelText.text = GameDataEquipment.GetLevelItem((ItemType)item.itemType, item.guid);
			// For consumables the level text from GetLevelItem is overwritten with
			// GetLastConsumeItem, so the panel below reflects that value instead.
			if(item.itemType == (int)ItemType.Consume)
			{
				_itemLevelText.text = GameDataEquipment.GetLastConsumeItem((ItemType)item.itemType, item.guid);
			}
			if (_itemLevelText.text != string.Empty)
			{
				_itemlevelPanel.gameObject.SetActive(true);

			}
			else
			{
				_itemlevelPanel.gameObject.SetActive(false);
			}

			if (item.itemType == (int)ItemType.Weapon || item.itemType == (int)ItemType.Armor)
			{
				// The text id is 23001 plus the numeric item type, so weapons and armor each use
				// their own template, with the value from GetitemStaut passed as the format
				// argument.
				_itemStatusText.text = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)(23001 + item.itemType), (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, GetitemStaut(item));
				_itemStatusPanel.gameObject.SetActive(true);
			}
			else
			{
				_itemStatusPanel.gameObject.SetActive(false);
			}

		}

		/// <summary>
		/// Returns attack for a weapon and defence for armor, read by the guid of the item Setup
		/// stored in _item, and 0 for any other type.
		/// </summary>
		private int GetitemStaut(Item item)
		{
			int status = 0;
			switch (item.itemType)
			{
				case (int)ItemType.Weapon:
					status = GameDataEquipment.GetUserWeapon(_item.guid).statusBase.attack;
					break;
				case (int)ItemType.Armor:
					status = GameDataEquipment.GetUserArmor(_item.guid).statusBase.defence;
					break;
			}
			return status;
		}

		/// <summary>
		/// 枠に縦幅を合わせてビットマップのサイズを求メル
		/// </summary>
		/// <param name="bannersize">空ビットマップサイズ</param>
		/// <param name="framesize">枠内に収めたいサイズ</param>
		public Vector2 reSizeFrameBanner(Vector2 bannersize, Vector2 framesize)
		{
			//バナーの横サイズ　= 枠の横サイズ　×　[バナーの横サイズ]　/　空バナーの横サイズ
			//バナーの縦サイズ　= 枠の横サイズ　×　[バナーの縦サイズ]　/　空バナーの縦サイズ
			//枠から作り
			bannersize.x = bannersize.x * (framesize.x / 128);
			//バナーから作り
			bannersize.y = bannersize.y * (framesize.y / 356);
			// Each axis is scaled on its own: with framesize (120, 352), a 128×356 sprite becomes
			// 120×352 and a 256×356 sprite becomes 240×352.
			return bannersize;
		}
	}
}
