/*
 * Holds a tab's image and the object it shows, exposed read-only so TabLayout can recolor and
 * reorder them. Both selection callbacks have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
    public class TabItem : MonoBehaviour
    {
        [SerializeField]
        Image _tabImage;
        public Image tabImage { get { return _tabImage; } }

        [SerializeField]
        GameObject _targetObject;
        public GameObject targetObject { get { return _targetObject; } }

        public void OnSelected()
        {
        }

        public void OnUnSelected()
        {
        }
    }
}
