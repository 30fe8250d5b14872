using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
    /// <summary>
    /// No~~, STR xxx ->のクラス
    /// </summary>
    public class ShopEvolveParameterContent : MonoBehaviour
    {
        /// <summary>
        /// アイテム名など
        /// </summary>
        [SerializeField]
        private Text _titleText;

        /// <summary>
        /// アイテムの数値
        /// </summary>
        [SerializeField]
        private Text _valueText;

        /// <summary>
        /// 表示設定
        /// </summary>
        /// <param name="title"></param>
        /// <param name="value"></param>
        public void Setup(string title, int value)
        {
            _titleText.text = title;
            // Written with int.ToString, so no grouping separators are added.
            _valueText.text = value.ToString();
        }
    }
}
