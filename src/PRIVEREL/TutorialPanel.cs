/*
 * Tutorial highlight. SetTutorialItem moves one target into the tutorial area above a touch guard
 * and places an arrow at the target plus an offset, after first returning any earlier target to
 * its recorded parent. SetFollowContent instead makes Update keep the arrow on a moving object
 * plus the offset every frame. Only one target is held at a time.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    public class TutorialPanel : SingletonMonoBehaviour<TutorialPanel>
    {
        [SerializeField]
        private GameObject _touchGuardView;

        [SerializeField]
        private GameObject _tutorialArrow;

        [SerializeField]
        private GameObject _tutorialArea;

        private GameObject _targetItem;

        private Transform _targetItemParent;

        private GameObject _followTargetObject;

        private Vector3 _arrowOffsetPosition = new Vector3();

        void AwakeSingleton()
        {
            _touchGuardView.SetActive(false);
        }

        void Update()
        {
            if (_followTargetObject != null)
            {
                // 矢印位置更新
                _tutorialArrow.transform.position = _followTargetObject.transform.position + _arrowOffsetPosition;
            }
        }

        public void SetFollowContent(GameObject target, float offsetX = 0.0f, float offsetY = 0.0f)
        {
            _followTargetObject = target;
            _arrowOffsetPosition = new Vector3(offsetX, offsetY, 0f);
        }

        public void SetTutorialItem(GameObject target, float offsetX = 0.0f, float offsetY = 0.0f)
        {
            // Following stops here, so Update won't pull the arrow away from the highlighted item.
            _followTargetObject = null;

            // 以前のアイテムを元の親に戻す
            if (_targetItem != null)
            {
                // worldPositionStays true keeps the item at the same place on screen through both
                // moves between parents.
                _targetItem.transform.SetParent(_targetItemParent, true);
                _targetItem = null;
            }

            _targetItem = target;
            // The parent is recorded before the move, so the next call can put the item back.
            _targetItemParent = target.transform.parent;
            _touchGuardView.SetActive(true);
            _targetItem.transform.SetParent(_tutorialArea.transform, true);
            _arrowOffsetPosition = new Vector3(offsetX, offsetY, 0f);
            // The arrow is placed only once; unlike SetFollowContent, it doesn't track the item
            // after that.
            _tutorialArrow.transform.position = new Vector3(_targetItem.transform.position.x + _arrowOffsetPosition.x, _targetItem.transform.position.y + _arrowOffsetPosition.y, _targetItem.transform.position.z + _arrowOffsetPosition.z);
        }
    }
}
