/*
 * Detects one swipe per press from pointer down and up on this object and raises a swipe event
 * carrying the shared SwipeGestureData. OnPointerDown clears the direction and records the start
 * point and time. OnPointerUp records the end, runs CheckGesture and invokes the event only when
 * it finds a direction. The BaseEventData overloads let callbacks that supply the base type reach
 * the pointer handlers by casting.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace PRIVEREL
{
	public class SwipeGestureData
	{
		public Vector3 startPosition = Vector3.zero;
		public Vector3 endPosition = Vector3.zero;

		public float startTime;
		public float endTime;

		public InputDirection swipeDirection;
	}

	[System.Serializable]
	public class UnityEventSwipe : UnityEvent<SwipeGestureData>
	{
	}


	public class SwipeView : MonoBehaviour
	{
		/// <summary>
		/// Shared across presses and handed to listeners by reference, so its contents change on
		/// the next press.
		/// </summary>
		SwipeGestureData _gesture = new SwipeGestureData();

		[SerializeField]
		UnityEventSwipe      _onSwipe = new UnityEventSwipe();

		//-------------------------------------
		public static InputDirection ReverseDirection(InputDirection direction)
		{
			// Same mapping as MapController.ReverseDirection; unlisted values give None.
			var result = InputDirection.None;
			switch (direction) {
			case InputDirection.Up:		result = InputDirection.Down;	break;
			case InputDirection.Down:
				result = InputDirection.Up;
				break;
			case InputDirection.Left:
				result = InputDirection.Right;
				break;
			case InputDirection.Right:
				result = InputDirection.Left;
				break;
			}
			return result;
		}

		//--------------------------------------
		public void OnPointerDown (BaseEventData baseEventData)
		{
			Debug.Log ("SwipeView : OnPointerDown");
			var eventData = baseEventData as PointerEventData;
			OnPointerDown (eventData);
		}

		public void OnPointerUp (BaseEventData baseEventData)
		{
			Debug.Log ("SwipeView : OnPointerUp");
			var eventData = baseEventData as PointerEventData;
			OnPointerUp (eventData);
		}

		public void OnPointerX (PointerEventData baseEventData)
		{
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			_gesture.swipeDirection = InputDirection.None;

			_gesture.startPosition = GetLocalPosition(eventData.position);
			_gesture.startTime = Time.time;

			Debug.Log("OnPointerDown : " + _gesture.startPosition + " " + _gesture.startTime);
		}


		Vector2 GetLocalPosition (Vector2 screenPosition)
		{
			var localPosition = transform.InverseTransformPoint(screenPosition);
			return localPosition;
		}


		public void OnPointerUp(PointerEventData eventData)
		{
			_gesture.endPosition = GetLocalPosition( eventData.position );
			_gesture.endTime = Time.time;
			Debug.Log("OnPointerUp : " + _gesture.endPosition + " "  + _gesture.endTime);

			var direction = CheckGesture();
			if (direction != InputDirection.None) {
				// The direction is stored before invoking so listeners can read it from the
				// gesture data.
				_gesture.swipeDirection = direction;
				_onSwipe.Invoke(_gesture);
			}
		}


		InputDirection CheckGesture ()
		{
			Vector2 vDistance = _gesture.endPosition - _gesture.startPosition;
			float   distance = vDistance.magnitude;
			float   distRate = distance / Screen.width;
			float   elapse = _gesture.endTime - _gesture.startTime;

			Debug.Log ("screen - w:" + Screen.width + ", h:" + Screen.height);
			Debug.Log ("check gesture -> start:" + _gesture.startPosition + ", end:" + _gesture.endPosition + ", elapse:" + elapse);

			const float SwipeDistance = 0.3f;
			const float SwipeElapse = 3.0f;

			// Needs a longer distance but allows more time than the flick test in MapController.
			// Example: with a width of 800, an offset of (0, 300) in 1.2 s gives a rate of 0.375 ≥
			// 0.3 within 3 s. Since |y| > |x| and y is positive, the result is Up.
			if (SwipeDistance <= distRate && elapse <= SwipeElapse) {
				Debug.Log ("swipe action");
				if (Mathf.Abs (vDistance.x) < Mathf.Abs (vDistance.y)) {
					return 0 < vDistance.y ? InputDirection.Up : InputDirection.Down;
				} else {
					return 0 < vDistance.x ? InputDirection.Right : InputDirection.Left;
				}
			}

			return InputDirection.None;
		}

	}
}
