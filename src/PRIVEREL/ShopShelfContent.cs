/*
 * Drives one slot on the shop shelf. Setup takes the slot's item and shop mode and sets its banner
 * sprite, tint, level badge, rarity stars, focus, equipped and basket markers, hit area and banner
 * transform. Focus is shared through ShopShelfPanel.SelectItemGuid: Setup shows the focus image
 * when that guid matches this slot, and SetFocusItem writes the guid when a slot gains focus.
 * Setup can be called again to repaint a reused slot, because each marker is switched off first
 * and then re-enabled from the new data.
 */
using UnityEngine;
using PRIVEREL;
using CalviVio;
using UnityEngine.UI;
using System;

namespace PRIVEREL
{
	public class ShopShelfContent : MonoBehaviour
	{
		[SerializeField] private RectTransform _BannerObject;
		[SerializeField] private Image _imageBanner;
		[SerializeField] private Image _imageFocus;
		[SerializeField] private Image _imageBasket;
		[SerializeField] private Image _imageEquipment;
		[SerializeField] private Image _colliderImage;
		private ShopContentType _shopContentType = ShopContentType.None;
		private ItemType _itemType = ItemType.None;
		private int _itemId = 0;
		private bool _interactable = true;
		private string _itemGuid = string.Empty;
		[SerializeField]private GameObject _itemLevelPanel;
		[SerializeField]private Text _itemLevelText;
		[NonSerialized]public int Rarity;
		[NonSerialized]public int Price;
		[NonSerialized]public DateTime Time;
		[NonSerialized]public ItemKindType itemKind;
		[SerializeField]private GameObject _Star;
		[SerializeField]private Text _StarText;
		private string LevelText;
		public ShopContentType shopContentType
		{
			get { return _shopContentType; }
			set { _shopContentType = value; }
		}
		public ItemType itemType
		{
			get { return _itemType; }
		}
		public int itemId
		{
			get { return _itemId; }
		}
		public string itemGuid
		{
			get { return _itemGuid; }
		}
		public void Awake()
		{

            // The collider image is made invisible but still serves as the tap target; Setup turns
            // its raycastTarget on or off to match interactable.
            _colliderImage.color = Color.clear;
        }
		public void Setup(bool interactable, ShopContentType contentType, ItemType itemType, ItemKindType kindType, int id, string guid = "" ,int Rar = 0,int price = 0)
		{
			_interactable = interactable;
			_shopContentType = contentType;
			_itemType = itemType;
			_itemId = id;
			_itemGuid = guid;
			Rarity = Rar;
			Price = price;
			this.itemKind = kindType;
			// Id 9999 uses a fixed frame sprite from ResidentResourceManager: the weapon one for
			// weapons and the accessory one for every other type. Any other id loads its banner by
			// type and id.
			var image = id == 9999 ? (itemType == ItemType.Weapon) ? CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetLockReleaseWeaponFrame() : CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetLockReleaseAccessoryFrame() : CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(_itemType , _itemId );
			if(guid != string.Empty){
					_itemLevelPanel.gameObject.SetActive(false);
					// The level badge is shown only when GetLevelItem returns non-empty text for
					// this guid; otherwise it stays hidden with that empty text.
					LevelText = GameDataEquipment.GetLevelItem(itemType,guid);
					if(LevelText != string.Empty){
						_itemLevelPanel.gameObject.SetActive(true);
					}
					_itemLevelText.text = LevelText;
			}else{
					_itemLevelPanel.gameObject.SetActive(false);
					_itemLevelText.text = string.Empty;
			}
			// Non-interactable Barter slots are dimmed to a quarter of full brightness, and other
			// non-interactable slots are tinted black.
			if (!_interactable)
			{
				if (contentType == ShopContentType.Barter)
				{
					_imageBanner.color = new Color(0.25f, 0.25f, 0.25f);
				}
				else
				{
					_imageBanner.color = new Color(0,0, 0);
				}
			}
			else
			{
				_imageBanner.color = new Color(256, 256 , 256);
			}
			_imageBanner.sprite = image;
			_imageFocus.gameObject.SetActive(false);

			// Only the slot whose guid equals the panel's selected guid shows focus, so the
			// selection survives a refresh. Slots without a guid never show focus.
			if (!string.IsNullOrEmpty(guid) && SingletonMonoBehaviour<ShopShelfPanel>.Instance.SelectItemGuid == guid)
			{
				_imageFocus.gameObject.SetActive(true);
			}

			_imageEquipment.gameObject.SetActive(false);
			_imageBasket.gameObject.SetActive(false);

			if (!string.IsNullOrEmpty(guid) && GameDataEquipment.IsEquipment(guid))
			{
				_imageEquipment.gameObject.SetActive(true);
			}

			if (contentType == ShopContentType.PetBuy || contentType == ShopContentType.PetPowerUp)
			{
				_imageBasket.gameObject.SetActive(true);
			}

			_colliderImage.raycastTarget = _interactable;

			_Star.gameObject.SetActive(false);
			// Stars appear only when GetRareString returns non-empty text for this type and id.
			_StarText.text = GameDataEquipment.GetRareString(itemType,id);
			if (_StarText.text != string.Empty)
			{
				_Star.gameObject.SetActive(true);
			}
			_BannerObject.localRotation = new Quaternion(0, 0, 0,1);
			// Sets the banner's pose per type. The default case resets rotation only and leaves
			// localScale as an earlier Setup left it.
			if(itemId  != 9999){
			switch (itemType)
			{
			case (ItemType.Weapon):
				_BannerObject.localRotation = new Quaternion(0, 0, 0.1f, -1);
				_BannerObject.localScale = new Vector3(1, 1, 1);
				break;
			case (ItemType.Armor):
				_BannerObject.localScale = new Vector3(1.4f, 1.4f, 1);
				_BannerObject.localRotation = new Quaternion(0, 0, 0, 1);
				break;
			case (ItemType.Accessory):
				_BannerObject.localScale = new Vector3(1.4f, 1.4f, 1);
				_BannerObject.localRotation = new Quaternion(0, 0, 0, 1);
				break;
			case (ItemType.Consume):
				_BannerObject.localScale = new Vector3(1.4f, 1.4f, 1);
				_BannerObject.localRotation = new Quaternion(0, 0, 0.1f, -1);
				break;
			case (ItemType.Pet):
				_BannerObject.localScale = new Vector3(1, 1, 1);
				_BannerObject.localRotation = new Quaternion(0, 0, 0, 1);
				break;
			default:
				_BannerObject.localRotation = new Quaternion(0f, 0f, 0f, 1f);
				break;
			}
		}else{
			_BannerObject.localScale = new Vector3(1, 1, 1);
			_BannerObject.localRotation = new Quaternion(0, 0, 0, 1);
		}
			var bannerWide = _imageBanner.sprite.rect;
			var banner = new Vector2(bannerWide.width, _imageBanner.sprite.rect.height);
			// The banner size follows the sprite's pixel size, scaled into the 64x176 frame by
			// reSizeFrameBanner.
			_imageBanner.rectTransform.sizeDelta = reSizeFrameBanner (banner, new Vector2 (64.0f, 176.0f));

		}

		/// <summary>
		/// Multiplies width by framesize.x/128 and height by framesize.y/356, mapping a 128x356
		/// reference sprite onto the frame. For example, a 256x712 sprite in a 64x176 frame becomes
		/// 128x352.
		/// </summary>
		public Vector2 reSizeFrameBanner(Vector2 bannersize, Vector2 framesize)
		{

			bannersize.x	=	bannersize.x * (framesize.x / 128.0f);
			bannersize.y	=	bannersize.y * (framesize.y / 356.0f);

			return bannersize;
		}

		/// <summary>
		/// Gaining focus stores this slot's guid as the panel's selection. Losing focus only hides
		/// the image and leaves SelectItemGuid unchanged.
		/// </summary>
		public void SetFocusItem(bool isFocus)
		{
			_imageFocus.gameObject.SetActive(isFocus);
			if (isFocus)
			{
				SingletonMonoBehaviour<ShopShelfPanel>.Instance.SelectItemGuid = _itemGuid;
			}
		}

		public void SetActiveBasketImage(bool isActive)
		{
			_imageBasket.gameObject.SetActive(isActive);
		}



	}
}
