/*
 * Confirmation panel for evolving an item. Setup turns the evolve button back on. When the item
 * pair passes GameDataEquipment.IsSuitableEvolveSource, it shows the base item's banner and the
 * price from the evolve rate table for that item's rarity. The Back and Evolve taps forward to
 * callbacks that do nothing unless assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL
{
    public class ShopEvolvePanel : SingletonMonoBehaviour<ShopEvolvePanel> 
    {
        [SerializeField]
        private Image _baseItemImage;

        /// <summary>
        /// 価格用テキスト
        /// </summary>
        [SerializeField]
        private Text _priceText;

        [SerializeField]
        private Button EvolveButton;

        private System.Action _onTapEvolveButton = () => { };
        private System.Action _onTapBackButton = () => { };

        public System.Action onTapEvolveButton
        {
            set { _onTapEvolveButton = value; }
        }

        public System.Action onTapBackButton
        {
            set { _onTapBackButton = value; }
        }

        public void AwakeSingleton()
        {
        }

        public void OnTapBackButton()
        {
            _onTapBackButton();
        }

        public void OnTapEvolveButton()
        {
            // Locked before the handler runs so repeated taps cannot start another evolve. Only
            // Setup turns it back on (the handler calls it when the evolve is refused).
            EvolveButton.interactable = false;
            _onTapEvolveButton();
        }

        public void Setup(string baseItemGuid, string sourceItemGuid)
        {
            // The button is turned back on before the suitability check, so it is usable again
            // even when the pair is rejected; in that case the image and price keep whatever they
            // showed last.
            EvolveButton.interactable = true;

            if (!GameDataEquipment.IsSuitableEvolveSource(baseItemGuid, sourceItemGuid))
            {
                return;
            }

            Item item = Singleton<GameDataManager>.Instance.GetItem(baseItemGuid);
            Item sourceItem = Singleton<GameDataManager>.Instance.GetItem(baseItemGuid);

            ItemBaseData itemBaseData = MasterDataUtility.GetItemBaseData(item.GetItemType(), item.id);
            // The price row is keyed by the base item's rarity, which comes from its master base
            // data.
            EvolveRateTableData evolveRateData = Singleton<MasterDataEvolve>.Instance.GetEvolveRateTableData(itemBaseData.rarity);

            _baseItemImage.sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(item.GetItemType(), item.id);
            // Sizing to the sprite's pixel rect shows the banner at its native size.
            _baseItemImage.rectTransform.sizeDelta = new Vector2(_baseItemImage.sprite.rect.width, _baseItemImage.sprite.rect.height);

            // The price is formatted into the localized UI_EVOLVE_TEXT_001 string for the current
            // language.
            _priceText.text = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_EVOLVE_TEXT_001, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, evolveRateData.price);
        }
    }
}
