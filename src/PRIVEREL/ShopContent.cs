/*
 * Shop banner entry. Setup stores the banner type and item id, which are exposed read-only, and
 * shows the matching sprite from LocalResourceManager. Before Setup, both values hold their
 * defaults.
 */
using UnityEngine;

namespace PRIVEREL
{
    public class ShopContent : MonoBehaviour
    {
        private BannerType _bannerType;
        public BannerType bannerType
        {
            get { return _bannerType; }
        }

        private int _itemId;
        public int itemId
        {
            get { return _itemId; }
        }

        [SerializeField]
        private UnityEngine.UI.Image _imageBanner;

        public void Setup(BannerType type, int id)
        {
            _bannerType = type;
            _itemId = id;
            Sprite sprite = CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(type, id);
            _imageBanner.sprite = sprite;
        }
    }
}
