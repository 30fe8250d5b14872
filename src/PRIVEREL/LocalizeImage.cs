/*
 * Sets the Image on the same GameObject to a Japanese or English sprite once, in Awake, according
 * to LanguageManager's current language.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// ローカライズ用ImageComponent.
    /// Sprite切り替え事に使用する
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class LocalizeImage : MonoBehaviour
    {
        /// <summary>
        /// 日本語用Image
        /// </summary>
        [SerializeField]
        private Sprite _spriteJp = null;

        /// <summary>
        /// 英語用Image
        /// </summary>
        [SerializeField]
        private Sprite _spriteEn = null;

        private void Awake()
        {
            var image = GetComponent<Image>();
            // The cast maps Language to LanguageColumnId by numeric value. A language change after
            // Awake does not update the image.
            var language = (LanguageColumnId)Singleton<LanguageManager>.Instance.Current;
            switch (language)
            {
                case LanguageColumnId.Japanese:
                    // A sprite left unset keeps the Image's existing sprite.
                    image.sprite = _spriteJp ?? image.sprite;
                    break;
                case LanguageColumnId.English:
                // Every language other than Japanese falls through to the English sprite.
                default:
                    image.sprite = _spriteEn ?? image.sprite;
                    break;
            }
        }
    }
}
