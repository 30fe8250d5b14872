/*
 * Tracks the active display language and loads the font that goes with it. SetLanguage only
 * records a requested language and sets the dirty flag. ChangeLanguage then applies it, passes it
 * to GameDataManager, and loads the new font through ResidentResourceManager unless the loaded
 * font already has that name; after loading, it unloads the previous language's font. Init stores
 * the MonoBehaviour that runs these coroutines, so it must come before any direct call to
 * ChangeLanguage.
 */
using System.Collections;

namespace PRIVEREL
{

    public class LanguageManager : CalviVio.Singleton<LanguageManager>
    {
        /// <summary>
        /// Indexed by (int)Language, so the order must follow the enum values. Every entry names
        /// the same font, so switching between these languages finds the font already loaded and
        /// skips the bundle load.
        /// </summary>
        private string[] FontNames = {
            "NotoSansCJKjp-Regular",    // Japan
            "NotoSansCJKjp-Regular",    // English
            "NotoSansCJKjp-Regular",    // TradClose
            "NotoSansCJKjp-Regular",    // Portugal
            "NotoSansCJKjp-Regular",    // Korea
        };

        /// <summary>
        /// Also indexed by (int)Language; GetLanguageVariants wraps the single entry in a
        /// one-element array.
        /// </summary>
        private string[] VariantNames = {
            "jp",    // Japan
            "en",    // English
            "en",    // TradClose
            "en",    // Portugal
            "en",    // Korea
        };

        private Language current = Language.none;
        private UnityEngine.MonoBehaviour behaviour;
        private Language changing;

        private bool dirty = false;

        public Language Current { get { return current; } }

        public IEnumerator Init(int lang, UnityEngine.MonoBehaviour monoBehaviour)
        {
            behaviour = monoBehaviour;

            SetLanguage((Language)lang);
            yield return behaviour.StartCoroutine(ChangeLanguage());
        }

        public bool IsDirty()
        {
            return dirty;
        }

        public string[] GetLanguageVariants(int lang)
        {
            var variant = new string[] { VariantNames[lang] };
            return variant;
        }

        public void SetLanguage(Language lang)
        {
            // Requesting the current language records nothing and leaves dirty unchanged.
            if (current != lang)
            {
                dirty = true;
                changing = lang;
            }
        }

        public IEnumerator ChangeLanguage()
        {
            Language prevLanguage = current;

            current = changing;
            CalviVio.Singleton<GameDataManager>.Instance.SetLanguage(current);

            string fontAssetName = FontNames[(int)current];
            if (CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.FontData == null || CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.FontData.name != fontAssetName)
            {
                string fontAssetBundleName = "fonts/" + FontNames[(int)current];
                // Bundle names are lowercase, so this gives "fonts/notosanscjkjp-regular".
                fontAssetBundleName = fontAssetBundleName.ToLower();

                yield return behaviour.StartCoroutine(CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.LoadFontData(fontAssetBundleName, fontAssetName));

                // On the first change prevLanguage is none, so there is no old font to unload.
                if (prevLanguage != Language.none)
                {
                    string prevFontAssetName = FontNames[(int)prevLanguage];
                    CalviVio.SingletonMonoBehaviour<ResidentResourceManager>.Instance.UnloadFontData(prevFontAssetName);
                }
            }

            dirty = false;

            yield break;
        }
    }


}
