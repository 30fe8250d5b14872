/*
 * Draws one equipment or pet slot on the character screen: the banner for the item id, its rarity
 * and level labels, and its frame. Id 0 means an empty slot, which shows only a frame. For pets, a
 * locked pet is drawn as a black silhouette under a hide panel. Call SetAvailable before Setup,
 * because an empty slot's frame depends on whether the button is interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviVio;
namespace PRIVEREL
{
	public class CharacterTopEquipmentContent : MonoBehaviour 
	{
		/// <summary>
		/// Slot position and item type are set in the inspector and exposed so callers can identify
		/// the slot.
		/// </summary>
		[SerializeField]
		int _index = 0;
		[SerializeField]
		ItemType _itemType;
		
		[SerializeField]
		Image _bannerImage = null;
		[SerializeField]
		Image _flameImage = null;
		[SerializeField]
		Button _button = null;
		[SerializeField]
		RectTransform _itemObject = null;
		[SerializeField]
		GameObject _itemRare;
		[SerializeField]
		Text _itemRareText;
		[SerializeField]
		GameObject _itemlevelPanel;
		[SerializeField]
		Text _itemLevelText;

		[SerializeField]
		GameObject _PetHidePanel;

		public int index {
			get {
				return _index;
			}
		}

		public ItemType itemType {
			get {
				return _itemType;
			}
		}

		public Button button {
			get {
				return _button;
			}
		}

		public void Setup(ItemType itemType, int id, string guid)
		{
			BannerType bannerType = LocalResourceManager.Instance.GetBannerTypeFromItemType (itemType);
			_itemRare.gameObject.SetActive (false);
			_PetHidePanel.gameObject.SetActive(false);
			if (id != 0) {
				_bannerImage.gameObject.SetActive(true);
				_bannerImage.sprite = LocalResourceManager.Instance.LoadBannerSprite(bannerType, id);
				Vector2 tempSize = new Vector2(_bannerImage.sprite.rect.width, _bannerImage.sprite.rect.height);
				// Scales the sprite by the frame's ratio to 128 x 356, so a 128 x 356 sprite
				// becomes 98 x 288.
				_bannerImage.rectTransform.sizeDelta = reSizeFrameBanner(tempSize, new Vector2(98,288));

				if(itemType != ItemType.Pet)	//ペット以外
				{
					//Itemの場合は状態表示
					_itemRare.gameObject.SetActive (true);
					_itemlevelPanel.gameObject.SetActive (true);
					// An empty rarity string hides the rarity badge.
					if(GameDataEquipment.GetRareString(itemType, id)!= string.Empty)
					{
						_itemRareText.text = GameDataEquipment.GetRareString(itemType, id);
					}
					else
					{
						_itemRare.gameObject.SetActive (false);
					}
					
					// An empty level string hides the level panel; consumables show their
					// GetLastConsumeItem text instead of a level.
					if(GameDataEquipment.GetLevelItem(itemType, guid)!= string.Empty)
					{
						if(itemType == ItemType.Consume)
						{
							_itemLevelText.text = GameDataEquipment.GetLastConsumeItem(itemType, guid);
						}
						else
						{
							_itemLevelText.text = GameDataEquipment.GetLevelItem(itemType, guid);
						}
					}
					else
					{
						_itemlevelPanel.gameObject.SetActive (false);
					}
					
					// Accessories never show a level, whatever the string check above decided.
					if(itemType == ItemType.Accessory)
					{
						_itemlevelPanel.gameObject.SetActive (false);
					}
					_flameImage.sprite = LocalResourceManager.Instance.LoadFrameSprite(bannerType, id);

				} 
				else
				{
					PetStatus petStatus = GameDataManager.Instance.GetPet ((PetId)id);
					// Locked pets are tinted black with the hide panel shown; unlocked ones get
					// the bright tint back and a localized level label.
					if (petStatus.unlocked == false) {
						_bannerImage.gameObject.SetActive(true);
						_itemRare.gameObject.SetActive (false);
						_bannerImage.color = new Color (0, 0, 0, 255);
						_PetHidePanel.gameObject.SetActive (true);
						_itemlevelPanel.gameObject.SetActive (false);
					} 
					else
					{
						_bannerImage.gameObject.SetActive(true);
						_bannerImage.color = new Color (255, 255, 255, 255);
						_PetHidePanel.gameObject.SetActive(false);
						_itemlevelPanel.gameObject.SetActive (true);
						_itemLevelText.text = MasterDataText.Instance.GetLocalizedText (TextId.CHARA_EQUIP_PET_LEVEL_TEXT, (LanguageColumnId)LanguageManager.Instance.Current, GameDataEquipment.getPetstatu((PetId)id).level);
					}
				}
			}
			else
			{
				_bannerImage.gameObject.SetActive(false);
				_itemlevelPanel.gameObject.SetActive (false);
				if(itemType != ItemType.Pet)
				{
					// A disabled empty slot shows the not-set banner; an enabled one loads the
					// frame for id 0.
					if(!_button.interactable)
					{
						_flameImage.sprite = LocalResourceManager.Instance.GetNonSetBannerSprite();
					} else {
						_flameImage.sprite = LocalResourceManager.Instance.LoadFrameSprite(bannerType, id);
					}
				}
			}
		}

		public void SetAvailable(bool isAvailable)
		{
			_button.interactable = isAvailable;
		}

		public Vector2 reSizeFrameBanner(Vector2 bannersize, Vector2 framesize)
		{
			// Multiplies each axis by the frame size over the 128 x 356 reference; Vector2 is a
			// struct, so the caller's vectors stay unchanged.
			bannersize.x = bannersize.x * (framesize.x/128.0f);
			bannersize.y = bannersize.y * (framesize.y /356.0f);
			return bannersize;
		}

		
	
	}
}
