/*
 * Rarity badge. SetRarity writes the Roman numeral for a rarity into the text and shows the star
 * image only when that text is not empty. GetRareString maps 1 through 9 to Ⅰ through Ⅸ, and any
 * other value, including 0, negatives and 10 or more, to an empty string.
 */
using UnityEngine;

namespace PRIVEREL
{
    /// <summary>
    /// アイテムのレア度の星表示のクラス
    /// </summary>
    public class ShopShelfRarityStar : MonoBehaviour
    {
        [SerializeField]
        private UnityEngine.UI.Image _stars;

        /// <summary>
        /// ローマ数字で表示するテキスト用
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.Text _starsText;

        /// <summary>
        /// Rarityの値に応じてローマ数字に変換します
        /// </summary>
        /// <param name="rarity"></param>
        public void SetRarity(int rarity)
        {
            _starsText.text = GetRareString(rarity);

            // Hiding the image first makes its state depend only on this call. For example, rarity
            // 3 gives Ⅲ and shows the star, while rarity 10 gives an empty string and leaves it
            // hidden.
            _stars.gameObject.SetActive(false);
            if (_starsText.text != string.Empty)
            {
                _stars.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// レアリティのから数字文字列を取得するstaticメソッドです
        /// </summary>
        /// <param name="Rarity"></param>
        /// <returns></returns>
        public static string GetRareString(int Rarity)
        {
            switch (Rarity)
            {
                case 1:
                    return "Ⅰ";
                case 2:
                    return "Ⅱ";
                case 3:
                    return "Ⅲ";
                case 4:
                    return "Ⅳ";
                case 5:
                    return "Ⅴ";
                case 6:
                    return "Ⅵ";
                case 7:
                    return "Ⅶ";
                case 8:
                    return "Ⅷ";
                case 9:
                    return "Ⅸ";
                // An out-of-range value returns an empty string, which SetRarity answers by hiding
                // the star.
                default:
                    return "";
            }
        }
    }
}
