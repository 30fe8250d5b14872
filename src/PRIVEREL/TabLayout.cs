/*
 * Keeps one of several tabs selected. Tapping a tab gives it the selected color and every other
 * listed tab the unselected color. It also moves that tab's target object to the last sibling
 * position, which draws it over its siblings. Awake selects the first tab if there is one.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
    public class TabLayout : MonoBehaviour
    {
        [SerializeField]
        Color _selectedColor;

        [SerializeField]
        Color _unselectedColor;

        [SerializeField]
        List<TabItem> _items = new List<TabItem>();

        void Awake()
        {
            if (0 < _items.Count)
            {
                OnTapItem(_items[0]);
            }
        }

        public void hoge()
        {

        }

        public void OnTapItem(TabItem targetItem)
        {
            foreach (var item in _items)
            {
                if (item == targetItem)
                {
                    item.tabImage.color = _selectedColor;
                }
                else
                {
                    item.tabImage.color = _unselectedColor;
                }
            }

            targetItem.targetObject.transform.SetAsLastSibling();
        }
    }
}
