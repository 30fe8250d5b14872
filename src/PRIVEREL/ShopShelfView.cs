/*
 * Handles taps and swipes on the shop shelf. Pointer-down records the start position, in this
 * transform's local space, and the start time. Pointer-up records the end; if CheckGesture finds a
 * swipe, it stores the direction and raises _onSwipe with the shared gesture data. A click looks
 * for a ShopShelfContent on the raycast hit, or under it, and hands it to
 * ShopShelfPanel.OnTapContent. The BaseEventData overloads cast to PointerEventData and pass on to
 * the typed ones, so they can be bound from an EventTrigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Xml.Serialization;
using CalviVio;

namespace PRIVEREL
{
    //
    // ショップ棚表示クラス
    //
    public class ShopShelfView : MonoBehaviour
    {
        //
        // 定義済みデータ
        //

        private SwipeGestureData _gesture = new SwipeGestureData();

        /// <summary>
        /// ジェスチャーイベント
        /// </summary>
        [SerializeField]
        private UnityEventSwipe _onSwipe = new UnityEventSwipe();

        /// <summary>
        /// ポインタイベント：タップした
        /// </summary>
        /// <param name="baseEventData"></param>
        public void OnPointerClick(BaseEventData baseEventData)
        {
            Debug.Log("OnPointerClick");
            // Events that aren't pointer events are ignored.
            PointerEventData eventData = baseEventData as PointerEventData;
            if (eventData == null)
            {
                return;
            }

            if (eventData.pointerCurrentRaycast.gameObject == null)
            {
                return;
            }

            // GetComponentInChildren searches the hit object itself first and then its children.
            ShopShelfContent content = eventData.pointerCurrentRaycast.gameObject.GetComponentInChildren<ShopShelfContent>();
            if (content == null)
            {
                return;
            }

            SingletonMonoBehaviour<ShopShelfPanel>.Instance.OnTapContent(content);
        }

        /// <summary>
        /// ポインタイベント：押した
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerDown(BaseEventData baseEventData)
        {
            Debug.Log ( "SwipeView : OnPointerDown" );
            PointerEventData eventData = baseEventData as PointerEventData;
            OnPointerDown ( eventData );
        }

        /// <summary>
        /// ポインタイベント：押した
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerDown(PointerEventData eventData)
        {
            // The direction is cleared on every press, so the shared gesture data doesn't carry
            // the last swipe's direction into this one.
            _gesture.swipeDirection = InputDirection.None;
            _gesture.startPosition = GetLocalPosition ( eventData.position );
            _gesture.startTime = Time.time;
            Debug.Log ( "OnPointerDown : " + _gesture.startPosition + " " + _gesture.startTime );
        }

        /// <summary>
        /// ポインタイベント：離した
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerUp(BaseEventData baseEventData)
        {
            Debug.Log ("SwipeView : OnPointerUp");
            PointerEventData eventData = baseEventData as PointerEventData;
            OnPointerUp ( eventData );
        }

        private Vector2 GetLocalPosition(Vector2 screenPosition)
        {
            // The screen point is treated as a point in this transform's space. CheckGesture
            // measures swipe distance in these local units.
            Vector3 v = transform.InverseTransformPoint ( screenPosition );
            return v;
        }

        /// <summary>
        /// ポインタイベント：離した
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerUp(PointerEventData eventData)
        {
            _gesture.endPosition    = GetLocalPosition ( eventData.position );
            _gesture.endTime        = Time.time;
            Debug.Log ( "OnPointerUp : " + _gesture.endPosition + " " + _gesture.endTime );
            InputDirection dir      = CheckGesture ();
            // A press and release that isn't a swipe fires nothing here; taps go through
            // OnPointerClick instead.
            if ( dir != InputDirection.None )
            {
                _gesture.swipeDirection = dir;
                // Listeners get the same _gesture instance, which the next press overwrites.
                _onSwipe.Invoke ( _gesture );
            }
        }

        /// <summary>
        /// ジェスチャーチェック
        /// </summary>
        InputDirection CheckGesture()
        {
            Vector2 swipeVector     = _gesture.endPosition - _gesture.startPosition;
            float magnitude         = swipeVector.magnitude;
            // Distance is divided by screen width. On a screen 1080 wide, a swipe needs at least
            // 216 units (0.2 × 1080).
            float pow               = magnitude / Screen.width;
            float elapse            = _gesture.endTime - _gesture.startTime;
            Debug.Log ( "screen - w:" + Screen.width + ", h:" + Screen.height );
            Debug.Log ( "check gesture -> start:" + _gesture.startPosition + ", end:" + _gesture.endPosition + ", elapse:" + elapse );
            // Both conditions must hold: at least 20% of screen width in at most 3 seconds. For
            // example, 300 units in 0.5 s on a width of 1080 gives pow ≈ 0.28 and counts as a
            // swipe, while 150 units gives ≈ 0.14 and does not.
            if ( ( pow >= 0.2f ) && ( elapse <= 3 ) )
            {
                Debug.Log ( "swipe action" );
                // The longer axis decides the direction; when |x| equals |y| exactly, the swipe
                // counts as horizontal.
                if ( Mathf.Abs ( swipeVector.x ) < Mathf.Abs ( swipeVector.y ) )
                {
                    // 移動方向が、y方向に大きい場合は、上下スワイプ
                    return ( ( 0 < swipeVector.y )? InputDirection.Up : InputDirection.Down );
                }
                else
                {
                    // 移動方向が、x方向に大きい場合は、左右スワイプ
                    return ( ( 0 < swipeVector.x )? InputDirection.Right : InputDirection.Left );
                }
            }
            return InputDirection.None;
        }
    }
}
