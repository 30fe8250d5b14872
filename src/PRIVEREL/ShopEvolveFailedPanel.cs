/*
 * Dialog shown when an evolve fails. Setup shows the item's banner at the sprite's own pixel size,
 * and the OK button forwards to a callback that does nothing unless one is assigned.
 */
using UnityEngine;

namespace PRIVEREL
{
    public class ShopEvolveFailedPanel : CalviVio.SingletonMonoBehaviour<ShopEvolveFailedPanel>
    {
        [SerializeField]
        private UnityEngine.UI.Image _itemImage;

        private System.Action _onTapOKButton = () => { };
        public System.Action onTapOKButton
        {
            set { _onTapOKButton = value; }
        }

        public void AwakeSingleton()
        {
        }

        public void OnTapOKButton()
        {
            _onTapOKButton();
        }

        public void Setup(string itemGuid)
        {
            Item item = CalviVio.Singleton<GameDataManager>.Instance.GetItem(itemGuid);
            _itemImage.sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(item.GetItemType(), item.id);
            // itemGuid must resolve to an item, because its type and id choose the sprite.
            _itemImage.rectTransform.sizeDelta = new Vector2(_itemImage.sprite.rect.width, _itemImage.sprite.rect.height);
        }
    }
}
