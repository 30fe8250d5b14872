/*
 * Base for the shop detail panels. It stores the shown item's type, id and guid and offers Reload
 * and a tap handler for subclasses to override. The base tap handler plays the decide sound; a
 * subclass that overrides it without calling base plays nothing.
 */
using UnityEngine;
using PRIVEREL;
using CalviVio;
using UnityEngine.UI;

namespace PRIVEREL
{
    public class ShopShelfItemDetail : MonoBehaviour
    {
        [SerializeField]protected ShopContentType _shopContentType = ShopContentType.None;
        protected ItemType _itemType = ItemType.None;
        [SerializeField]protected Image _bannerImage;
        [SerializeField]protected ShopShelfRarityStar _rarityStar;
        [SerializeField]public int itemAmount = 0;
        protected int _itemId;
        protected string _itemGuid;
        public ShopContentType shopContentType
        {
            get { return _shopContentType; }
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

        /// <summary>
        /// Only stores the three values. Subclasses override this to also fill their UI.
        /// </summary>
        public virtual void Setup(ItemType itemType, int itemId, string itemGuid = "")
        {
            _itemId = itemId;
            _itemType = itemType;
            _itemGuid = itemGuid;

        }

        public virtual void Reload()
        {

        }

        public virtual void OnTapActionButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
        }
        /// <summary>
        /// Same scaling as ShopShelfContent.reSizeFrameBanner: each axis is multiplied by the frame
        /// size over a 128x356 reference. A 128x356 sprite in a 64x176 frame therefore becomes
        /// 64x176.
        /// </summary>
        public Vector2 reSizeFrameBanner(Vector2 bannersize, Vector2 framesize)
        {
            bannersize.x = bannersize.x * (framesize.x / 128.0f);
            bannersize.y = bannersize.y * (framesize.y / 356.0f);

            return bannersize;

        }
    }
}
